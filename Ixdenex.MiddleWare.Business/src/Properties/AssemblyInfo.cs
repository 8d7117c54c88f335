using System.Reflection;

// GlobalHelper.GetVersionInfo reads this attribute (split as main.minor.line(5 digits).build) for
// the middleware's version, the connection's application name and APP_Version; the build sets no
// assembly attributes (Directory.Build.props), so the file version is given here.
[assembly: AssemblyFileVersion("1.0.00000.0")]
