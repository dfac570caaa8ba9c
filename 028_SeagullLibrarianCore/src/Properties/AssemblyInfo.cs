using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Seagull.Librarian")]
[assembly: InternalsVisibleTo("Seagull.Tests")]
