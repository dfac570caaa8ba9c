using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Seagull.Tests")]
