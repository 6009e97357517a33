// Stand-in for the framework's path expressions (GEst.Expression): ILexem, Lexem, Step, StepString
// (one attribute step), StepAs (a cast to an entity), Path (a chain of steps) and PathsCollection.
// Lexem here only carries paths; the framework's expression language itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GEst.Expression
{
	public partial interface ILexem
	{
	}

	[Serializable]
	public abstract partial class Lexem : ILexem
	{
	}

	/// <summary>One step of a path; Step.All stands for every attribute of the object reached.</summary>
	[Serializable]
	public partial class Step : Lexem
	{
		public static readonly Step All = new Step("*");

		protected Step(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public override string ToString()
		{
			return Name;
		}

		public override bool Equals(object obj)
		{
			return obj is Step && obj.GetType() == GetType() && ((Step)obj).Name == Name;
		}

		public override int GetHashCode()
		{
			return Name.GetHashCode();
		}
	}

	/// <summary>Step to an attribute by name.</summary>
	[Serializable]
	public partial class StepString : Step
	{
		public StepString(string name) : base(name) { }
	}

	/// <summary>Step that casts the object reached to an entity (e.g. "IES.RABBIT_QUEUE").</summary>
	[Serializable]
	public partial class StepAs : Step
	{
		public StepAs(string entity) : base(entity) { }

		public override string ToString()
		{
			return "as(" + Name + ")";
		}
	}

	[Serializable]
	public partial class Path : Lexem, IEnumerable<ILexem>
	{
		private readonly List<ILexem> steps;

		public Path(params ILexem[] steps)
		{
			this.steps = new List<ILexem>(steps ?? new ILexem[0]);
		}

		public Path(IEnumerable<ILexem> steps)
		{
			this.steps = new List<ILexem>(steps);
		}

		public int Count { get { return steps.Count; } }
		public ILexem this[int index] { get { return steps[index]; } }

		public IEnumerator<ILexem> GetEnumerator() { return steps.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public override string ToString()
		{
			return string.Join(".", steps.Select(s => s.ToString()));
		}

		public override bool Equals(object obj)
		{
			return obj is Path && obj.ToString() == ToString();
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}
	}

	/// <summary>A set of paths; GetCollection(step) adds paths below one step.</summary>
	[Serializable]
	public partial class PathsCollection : IEnumerable<Path>
	{
		private readonly List<Path> paths;
		private readonly ILexem[] prefix;

		public PathsCollection()
		{
			paths = new List<Path>();
			prefix = new ILexem[0];
		}

		/// <summary>A copy of another collection's paths.</summary>
		public PathsCollection(PathsCollection other) : this()
		{
			this.Add(other);
		}

		/// <summary>A collection holding one path made of the steps (a path given among them gives its steps).</summary>
		public PathsCollection(params ILexem[] steps) : this()
		{
			if (steps.Length > 0)
				Add(new Path(steps.SelectMany(step => step as Path ?? (IEnumerable<ILexem>)new[] { step })));
		}

		private PathsCollection(List<Path> paths, ILexem[] prefix)
		{
			this.paths = paths;
			this.prefix = prefix;
		}

		public int Count { get { return Below().Count(); } }

		/// <summary>Adds the path of the steps (a path's type is the better target, so Add(new(...)) means Add(Path)).</summary>
		public void Add(ILexem step, params ILexem[] more)
		{
			Add(new Path(new[] { step }.Concat(more)));
		}

		public void Add(Path path)
		{
			Path full = new Path(prefix.Concat(path));
			if (!paths.Contains(full))
				paths.Add(full);
		}



		/// <summary>The paths that begin with the step, as a collection adding below it.</summary>
		public PathsCollection GetCollection(params ILexem[] steps)
		{
			return new PathsCollection(paths, prefix.Concat(steps).ToArray());
		}

		public bool Contains(Path path)
		{
			return Below().Contains(path);
		}

		private IEnumerable<Path> Below()
		{
			return paths.Where(p => p.Count > prefix.Length && p.Take(prefix.Length).SequenceEqual(prefix))
				.Select(p => new Path(p.Skip(prefix.Length)));
		}

		public IEnumerator<Path> GetEnumerator() { return Below().ToList().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public static partial class PathsCollectionExtensions
	{
		/// <summary>Adds another collection's (or list's) paths (an extension, so that Add(new(...)) means Add(Path)).</summary>
		public static void Add(this PathsCollection paths, IEnumerable<Path> other)
		{
			if (other != null)
				foreach (Path path in other)
					paths.Add(path);
		}
	}
}
