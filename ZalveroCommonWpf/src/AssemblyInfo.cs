using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Zalvero.Tests")]
