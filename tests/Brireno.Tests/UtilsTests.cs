using System.IO.Compression;
using Xunit;

namespace Brireno.Tests;

public class UtilsTests
{
    // NodeBackend builds TZ from WindowsToIana and LC_ALL's "-u-tz-" extension from GetBCP47Short,
    // both keyed by TimeZoneInfo.Local.Id, which is a Windows zone id on Windows.
    [Fact]
    public void WindowsZoneGivesIanaNameAndBcp47ShortName()
    {
        Assert.True(Utils.TimeZoneData.WindowsToIana.TryGetValue("W. Europe Standard Time", out var iana));
        Assert.Equal("Europe/Berlin", iana);
        Assert.Equal("deber", Utils.TimeZoneData.GetBCP47Short("W. Europe Standard Time"));
    }

    // An id that is no Windows zone id (an IANA name, as TimeZoneInfo gives elsewhere) has no
    // mapping: TZ then falls back to the id itself and the tz extension is left out.
    [Fact]
    public void NonWindowsZoneIdHasNoMapping()
    {
        Assert.False(Utils.TimeZoneData.WindowsToIana.TryGetValue("Europe/Berlin", out _));
        Assert.Null(Utils.TimeZoneData.GetBCP47Short("Europe/Berlin"));
    }

    // Shortcut discovery scans the desktops at depth 0 and the Start menus at depth 5 with
    // "*" + extension; the ClickOnce icon fallback searches an exact file name at depth 3.
    [Fact]
    public void EnumerateFilesExHonoursDepthAndPattern()
    {
        var root = Directory.CreateTempSubdirectory("utils-tests-").FullName;
        try
        {
            string Touch(params string[] parts)
            {
                var path = Path.Combine([root, .. parts]);
                Directory.CreateDirectory(Path.GetDirectoryName(path)!);
                File.WriteAllText(path, "");
                return path;
            }

            var top = Touch("App.lnk");
            var upper = Touch("OTHER.LNK");
            Touch("page.url");
            Touch("notes.lnk.txt");
            var level1 = Touch("Programs", "Tool.lnk");
            var level2 = Touch("Programs", "Vendor", "Tool2.lnk");
            Touch("Programs", "Vendor", "Deep", "Tool3.lnk");

            Assert.Equal(new[] { top, upper }.Order(), Utils.File.EnumerateFilesEx(root, "*.lnk", maxDepth: 0).Order());
            Assert.Equal(new[] { top, upper, level1, level2 }.Order(), Utils.File.EnumerateFilesEx(root, "*.lnk", maxDepth: 2).Order());
            Assert.Equal(new[] { level2 }, Utils.File.EnumerateFilesEx(root, "tool2.lnk", maxDepth: 3));
        }
        finally
        {
            Directory.Delete(root, recursive: true);
        }
    }

    // An update from a package of another family is a migration; the family name is read from the
    // new package's manifest.
    [Fact]
    public void PackageFamilyNameIsReadFromTheMsixManifest()
    {
        var root = Directory.CreateTempSubdirectory("utils-tests-").FullName;
        try
        {
            var msix = Path.Combine(root, "update.msix");
            using (var archive = ZipFile.Open(msix, ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry("AppxManifest.xml").Open()))
            {
                writer.Write("""
                    <Package xmlns="http://schemas.microsoft.com/appx/manifest/foundation/windows10">
                      <Identity Name="Microsoft.WindowsCalculator" Version="11.2411.1.0"
                        Publisher="CN=Microsoft Corporation, O=Microsoft Corporation, L=Redmond, S=Washington, C=US" />
                    </Package>
                    """);
            }
            Assert.Equal("Microsoft.WindowsCalculator_8wekyb3d8bbwe", Utils.Msix.GetPackageFamilyName(msix));

            var notAPackage = Path.Combine(root, "empty.msix");
            ZipFile.Open(notAPackage, ZipArchiveMode.Create).Dispose();
            Assert.Throws<InvalidDataException>(() => Utils.Msix.GetPackageFamilyName(notAPackage));
        }
        finally
        {
            Directory.Delete(root, recursive: true);
        }
    }
}
