/*
 * Provides the shared setup for the test classes. Each Load writes the given description to a
 * fresh temp file, puts its path in OMSI_PHONE_FILE, and loads the module into a new adapter while
 * asserting OMSI_OK. The variable is process-wide, and the assembly runs its tests without
 * parallelization. Online adds the web-service address and session s1 on top of Load. Returns,
 * Binary and Text convert between ErrorCode values, result objects and UTF-8 byte buffers.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Nokia.ApplicationService.OmsiAdapter;
using Xunit;

/// <summary>
/// Writes a phone description for the module stand-in, points it there and loads the module
/// (its path comes from OMSI_MODULE_PATH) into a new adapter.
/// </summary>
internal static class Phone
{
    /// <summary>
    /// One directive per line for the module to read. Tests assert against these values, such as
    /// the PX-100 offers and the installed fw-110, and append lines for extra connections or
    /// unimplemented methods.
    /// </summary>
    internal const string Description = @"
credentials tester secret
connection USB1 connected ""USB cable""
connection BT1 disconnected ""Bluetooth""
identity 350000000000001 80000001 A0000000000001
model PX-100
hardware HW-0100-A
serial SN000123456
firmware fw-110
offer fw-100 1.0.0 CFG-EU ""First release""
offer fw-110 1.1.0 CFG-EU ""Maintenance release""
offer fw-120 1.2.0 CFG-EU ""Feature release""
update 1 1
support 110101
image ""PX-100 picture""
phonemodel PX-100 111111 ""PX-100 picture"" USB Bluetooth
phonemodel PX-200 110011 ""PX-200 picture"" USB
extended PSN-0001 WD-2401 PRI-3.1 ERI-2.0 PRL-10020 2 1 0
productserial TPS-0000042
usage 1250 8760
backupoption Contacts 1 ""Contacts""
backupoption Display 0 ""Display settings""
setting Contacts Alice ""+1 555 0100""
setting Display Brightness 70
selftest Battery pass
selftest Speaker fail
test PX-100 Vibra ask ""Did the phone vibrate?""
test PX-100 Keypad pass
";

    /// <summary>
    /// Matches the identity line of Description; tests pass it wherever the module compares the
    /// phone's identity.
    /// </summary>
    internal static readonly PhoneIdentifierPublic Id = new PhoneIdentifierPublic("350000000000001", "80000001", "A0000000000001");

    internal static string ModulePath
    {
        get { return Environment.GetEnvironmentVariable("OMSI_MODULE_PATH"); }
    }

    internal static OmsiManufacturerAdapter Load(string description = Description, Collection<string> unImplementedMethods = null)
    {
        // Each call uses a new temp file, so a description appended by one test is not read by a
        // later one.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, description);
        // Set before the adapter loads the module, so the module can find the description.
        Environment.SetEnvironmentVariable("OMSI_PHONE_FILE", file);
        OmsiManufacturerAdapter adapter = new OmsiManufacturerAdapter();
        // An empty collection replaces null, so Load always gets a collection to fill.
        Assert.Equal((int)ErrorCode.OMSI_OK, adapter.Load(ModulePath, unImplementedMethods ?? new Collection<string>()));
        return adapter;
    }

    /// <summary>
    /// Loads the module with a web-service address and an online session "s1".
    /// </summary>
    internal static OmsiManufacturerAdapter Online(string description = Description)
    {
        OmsiManufacturerAdapter adapter = Load(description);
        adapter.SetModuleWSUrl(new Uri("http://localhost/omsi"));
        // Session(false) makes s1 an online session; session calls must pass s1 to be accepted.
        Assert.Equal((int)ErrorCode.OMSI_OK, adapter.SetSessionParameters("s1", Session(false)));
        return adapter;
    }

    internal static SessionParametersPublic Session(bool offline)
    {
        return new SessionParametersPublic("en", "GB", offline, new ProxySettingsPublic("proxy", "8080", "user", "pass", ""), new Uri("http://localhost/client"), "tester");
    }

    internal static void Returns(ErrorCode expected, MethodInfo result)
    {
        // The expected code is cast to int to compare it with the integer ReturnValue.
        Assert.Equal((int)expected, result.ReturnValue);
    }

    internal static BinaryPublic Binary(string text)
    {
        BinaryPublic binary = new BinaryPublic();
        // Encodes as UTF-8, matching Text, so a round trip returns the same string.
        foreach (byte b in System.Text.Encoding.UTF8.GetBytes(text))
        {
            binary.Buffer.Add(b);
        }
        return binary;
    }

    internal static string Text(IBinaryPublic binary)
    {
        // Sizes the array from BufferSize and copies Buffer into it before decoding.
        byte[] bytes = new byte[binary.BufferSize];
        binary.Buffer.CopyTo(bytes, 0);
        return System.Text.Encoding.UTF8.GetString(bytes);
    }
}
