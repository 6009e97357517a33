// Stands in for the framework's other editing API on an object (GEst.Common: BeginEdit, BeginEditContext,
// LoadPropertyValue, UpdateView, SaveView, SetValue/GetValue by attribute, GetId, To_String): the attributes
// named by BeginEdit are the object's FetchAttributes, UpdateView fetches them, SaveView saves the object.
using System;
using System.Linq;
using GEst.Expression;

namespace GEst.Common
{
	/// <summary>Attribute paths to load into an object together (LoadPropertyValue).</summary>
	public partial class BeginEditContext
	{
		public PathsCollection Paths { get; private set; } = new PathsCollection();

		public BeginEditContext(params ILexem[] steps)
		{
			if (steps.Length > 0)
				BeginEdit(steps);
		}

		/// <summary>Adds the path; answers the context of the paths below it.</summary>
		public BeginEditContext BeginEdit(params ILexem[] steps)
		{
			Path path = steps.Length == 1 && steps[0] is Path ? (Path)steps[0] : new Path(steps);
			Paths.Add(path);
			return new BeginEditContext { Paths = Paths.GetCollection(path.ToArray()) };
		}

		public BeginEditContext BeginEdit(PathsCollection paths)
		{
			foreach (Path path in paths)
				Paths.Add(path);
			return this;
		}
	}

	public partial class ClassDefinition
	{
		public ClassDefinition(string name)
		{
			Name = name;
			ClassName = new StepAs(name);
		}

		public string Name { get; private set; }

		/// <summary>A path step to objects of this class.</summary>
		public StepAs ClassName { get; private set; }

		public string To_String { get { return Name; } }

		public override string ToString() { return Name; }
	}

	public enum ObjectState { New, Edited, Deleted }

	public abstract partial class BaseObject
	{
		/// <summary>Names an attribute path to load with the next UpdateView.</summary>
		public void BeginEdit(params ILexem[] steps)
		{
			FetchAttributes.Add(steps.Length == 1 && steps[0] is Path ? (Path)steps[0] : new Path(steps));
		}

		public void BeginEdit(System.Collections.Generic.IEnumerable<Path> paths)
		{
			foreach (Path path in paths)
				FetchAttributes.Add(path);
		}

		public void BeginEdit(BeginEditContext context)
		{
			LoadPropertyValue(context);
		}

		public void LoadPropertyValue(BeginEditContext context)
		{
			foreach (Path path in context.Paths)
				FetchAttributes.Add(path);
		}

		/// <summary>Loads the attributes named by BeginEdit/LoadPropertyValue.</summary>
		public void UpdateView()
		{
			Fetch(false);
		}

		public void SaveView()
		{
			Save();
		}

		public void SaveView(bool validate, bool refresh, System.Data.IsolationLevel isolationLevel = System.Data.IsolationLevel.Unspecified)
		{
			Save();
		}

		/// <summary>Saves this object, where the changed object (in the given state) is kept.</summary>
		public void SaveView(BaseObject changed, ObjectState state, BeginEditContext context)
		{
			Save();
		}

		public void SetValue(string attribute, object value)
		{
			SetAttribute(attribute, value);
		}

		public void SetValue(ILexem path, object value)
		{
			SetAttribute(path, value);
		}

		public object GetValue(ILexem path)
		{
			return GetAttribute(path);
		}

		public object GetId()
		{
			return PrimaryKey;
		}

		public string To_String { get { return ToString(); } }

		/// <summary>The object's class: its entity name, and the path step to that class.</summary>
		public ClassDefinition DefineClass()
		{
			return new ClassDefinition(DataName);
		}

		public ClassDefinition GetClassName()
		{
			return DefineClass();
		}
	}
}
