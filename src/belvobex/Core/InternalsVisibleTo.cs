// The app's core classes (PublicData, Memory, ...) are internal; the tests call them directly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("belvobex.Tests")]
