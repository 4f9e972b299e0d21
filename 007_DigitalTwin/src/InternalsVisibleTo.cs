using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DigitalTwin.Tests")]
