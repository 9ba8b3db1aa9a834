#region Using directives

using System.Reflection;
using System.Runtime.CompilerServices;

#endregion

[assembly: AssemblyVersion("1.0.0.0")]
