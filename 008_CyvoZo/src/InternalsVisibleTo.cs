using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Libraries.Tests")]
