using System.Reflection;

// GlobalHelper.version_no is this attribute (the started message "...已成功启动 v{version}",
// GetMiddleWareVersionNo), in the form main.minor.line(5 digits).build that the version readers
// split; the build sets no assembly attributes (Directory.Build.props), so it is given here.
[assembly: AssemblyFileVersion("1.0.00000.0")]
