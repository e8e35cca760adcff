// Stand-in for WPF's PresentationCore (Mono has none): the version the view models' references ask for.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]
