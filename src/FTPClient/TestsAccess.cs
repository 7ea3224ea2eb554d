using System.Runtime.CompilerServices;

// belvobex.Core.ftp is internal; the tests drive it as the screens do.
[assembly: InternalsVisibleTo("belvobex.Tests")]
