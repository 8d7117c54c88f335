using System.Reflection;

// The window reads its version from this attribute (FrmNewBase: title and tray text, split as
// main.minor.line(5 digits).build; FrmCloudPayConfig.ButtonHandlers: the cloud-pay API version check); the
// build sets no assembly attributes (Directory.Build.props), so the file version is given here.
[assembly: AssemblyFileVersion("1.0.00000.0")]
