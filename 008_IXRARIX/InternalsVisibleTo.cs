// The tests reach the plug-in's internal job classes (FLK schemas, holders, handlers) as its own code does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
