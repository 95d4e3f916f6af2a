// The tests reach the engines behind the licence check.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Security.Tests")]
