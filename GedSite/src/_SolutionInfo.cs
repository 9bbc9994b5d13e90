using System.Reflection;

[assembly: AssemblyVersion("5.15.0.0")]
