/*
 * Covers the adapter's lifecycle: comparing version strings, loading a module from a path and
 * reporting why a load fails, logging on, setting session parameters, refusing calls for an
 * unknown session, and skipping methods the module reports as unimplemented. Most tests start from
 * Phone.Load or Phone.Online and so need OMSI_MODULE_PATH to name a working module. The version
 * theory and the load-failure test build bare adapters instead.
 */
using System;
using System.Collections.ObjectModel;
using Nokia.ApplicationService.OmsiAdapter;
using Xunit;

/// <summary>
/// Version comparison, loading the module, logging on and sessions.
/// </summary>
public class ModuleTests
{
    /// <summary>
    /// The third case shows the comparison is not numeric per component: 1.10 ranks below 1.5
    /// because the character 1 after the dot sorts before 5.
    /// </summary>
    [Theory]
    [InlineData("2.0", "1.5", 1)]
    [InlineData("1.5", "1.5", 0)]
    [InlineData("1.10", "1.5", -1)]
    public void CompareVersionsComparesByteByByte(string version1, string version2, int expected)
    {
        // No module is loaded; CompareVersions works on a bare adapter, and the using block
        // disposes it.
        using (OmsiManufacturerAdapter adapter = new OmsiManufacturerAdapter())
        {
            Assert.Equal(expected, adapter.CompareVersions(version1, version2));
        }
    }

    [Fact]
    public void LoadReachesTheModuleAndShutdownReleasesIt()
    {
        OmsiManufacturerAdapter adapter = Phone.Load();
        Phone.Returns(ErrorCode.OMSI_OK, adapter.GetAllConnections("a1", new DeviceConnectionListPublic()));
        adapter.ModuleShutdown();
        adapter.Dispose();
    }

    [Fact]
    public void LoadAnswersWhyAModuleCannotBeUsed()
    {
        OmsiManufacturerAdapter adapter = new OmsiManufacturerAdapter();
        // An empty path and a missing file give different codes, so the adapter tells no path
        // apart from a path that cannot be opened.
        Assert.Equal((int)ErrorCode.OMSI_MODULE_NOT_SET, adapter.Load("", new Collection<string>()));
        Assert.Equal((int)ErrorCode.OMSI_MODULE_LOAD_FAILED, adapter.Load("/nonexistent/module.so", new Collection<string>()));
        // A library that loads but has no factories.
        Assert.Equal((int)ErrorCode.OMSI_MODULE_NOT_COMPATIBLE, adapter.Load("libc.so.6", new Collection<string>()));
    }

    [Fact]
    public void LogOnChecksTheCredentialsAndNeedsTheServer()
    {
        OmsiManufacturerAdapter adapter = Phone.Load();
        // Before any web-service address is set, LogOn fails with a network error even with the
        // description's credentials.
        Assert.Equal((int)ErrorCode.OMSI_NETWRK_CONNECTION_ERROR, adapter.LogOn("tester", "secret"));
        adapter.SetModuleWSUrl(new Uri("http://localhost/omsi"));
        // Once the address is set, wrong credentials get their own code, distinct from the network
        // error.
        Assert.Equal((int)ErrorCode.OMSI_AUTHENTICATION_FAILED, adapter.LogOn("tester", "wrong"));
        Assert.Equal((int)ErrorCode.OMSI_OK, adapter.LogOn("tester", "secret"));
    }

    [Fact]
    public void AnOfflineSessionHasNoServer()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        // Setting session s2 as offline makes LogOn fail with a network error, even though Online
        // already set the address.
        Assert.Equal((int)ErrorCode.OMSI_OK, adapter.SetSessionParameters("s2", Phone.Session(true)));
        Assert.Equal((int)ErrorCode.OMSI_NETWRK_CONNECTION_ERROR, adapter.LogOn("tester", "secret"));
    }

    [Fact]
    public void ASessionCallWithAnUnknownSessionIsRefused()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        Phone.Returns(ErrorCode.OMSI_UNKNOWN_SESSION, adapter.SetFirmwareVersionFilter("other", 0, 0));
        // GetTerminalProductSerialNumber signals the unknown session by returning null; for s1 it
        // returns the productserial value from the description.
        Assert.Null(adapter.GetTerminalProductSerialNumber("other", "USB1"));
        Assert.Equal("TPS-0000042", adapter.GetTerminalProductSerialNumber("s1", "USB1"));
    }

    [Fact]
    public void AMethodTheModuleDoesNotImplementIsNotCalled()
    {
        Collection<string> unImplemented = new Collection<string>();
        // Load fills the collection with the methods the module reports as unimplemented, here the
        // one named in the appended line.
        OmsiManufacturerAdapter adapter = Phone.Load(Phone.Description + "unimplemented GetUsageInfo\n", unImplemented);
        Assert.Equal(new[] { "GetUsageInfo" }, unImplemented);
        UsageInfo usage = new UsageInfo();
        // The module itself would refuse the unknown connection.
        Phone.Returns(ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED, adapter.GetUsageInfo("a1", "NONE", Phone.Id, usage));
        // The output object keeps its default value, so the call did not reach the module.
        Assert.Equal(0, usage.TalkTime);
    }
}
