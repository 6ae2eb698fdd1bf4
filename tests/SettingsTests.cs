/*
 * Tests for self tests, manual tests and reading and writing settings, both directly and through
 * settings files. Settings are sent and returned as XML inside BinaryPublic buffers, and the
 * checks are substring matches on the decoded text. Some tests depend on call order on one
 * adapter: settings are written before they are read back, and queued files are flushed by a later
 * write call. The File helper creates the temporary files used for queuing.
 */
using System.Collections.ObjectModel;
using System.IO;
using Nokia.ApplicationService.OmsiAdapter;
using Xunit;

/// <summary>
/// Self test, manual tests, settings and settings files.
/// </summary>
public class SettingsTests
{
    /// <summary>
    /// The answer given to every user-interaction prompt during the manual test; it is passed
    /// straight to SetUserInteractionChoice.
    /// </summary>
    private const int OMSI_ID_NO = 4;

    [Fact]
    public void OneFailingPartFailsTheSelfTest()
    {
        SelfTestResult result = new SelfTestResult();
        Phone.Returns(ErrorCode.OMSI_OK, Phone.Load().PhoneSelfTest("a1", "USB1", result));
        // One failed part (Speaker) makes TestResult nonzero even though Battery passed.
        Assert.NotEqual(0, result.TestResult);
        Assert.Contains("Battery: passed", Phone.Text(result.FullResult));
        Assert.Contains("Speaker: failed", Phone.Text(result.FullResult));

        SelfTestResult passed = new SelfTestResult();
        // The same description with the speaker entry changed to pass yields TestResult 0, so zero
        // means every part passed.
        Phone.Load(Phone.Description.Replace("Speaker fail", "Speaker pass")).PhoneSelfTest("a1", "USB1", passed);
        Assert.Equal(0, passed.TestResult);
    }

    [Fact]
    public void AManualTestRunsExactlyTheTestsOfTheSet()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        BinaryPublic definitions = new BinaryPublic();
        Phone.Returns(ErrorCode.OMSI_OK, adapter.GetPhoneTestDefinitions("s1", "a1", "USB1", "PX-100", definitions));
        Assert.Contains("<Test Name=\"Vibra\"/>", Phone.Text(definitions));
        Assert.Contains("<Test Name=\"Keypad\"/>", Phone.Text(definitions));

        OmsiClientListener external = new OmsiClientListener();
        // The listener answers each prompt right away with OMSI_ID_NO and forwards the event's
        // IsManufacturerModule flag unchanged. It is registered before PhoneManualTest so the
        // prompts raised during the test reach it.
        external.OnUserInteraction += (sender, e) => adapter.SetUserInteractionChoice(OMSI_ID_NO, e.IsManufacturerModule);
        adapter.SetOmsiClientListenerExt(external);
        BinaryPublic result = new BinaryPublic();
        Phone.Returns(ErrorCode.OMSI_OK, adapter.PhoneManualTest("s1", "a1", "USB1", Phone.Binary("<Tests><Test Name=\"Keypad\"/><Test Name=\"Vibra\"/></Tests>"), result));
        // The results come back in the order the set listed them (Keypad, then Vibra), with one
        // Result attribute per requested test.
        Assert.Equal("<TestResults><Test Name=\"Keypad\" Result=\"Passed\"/><Test Name=\"Vibra\" Result=\"Failed\"/></TestResults>", Phone.Text(result));
        // Radio is not among the test definitions returned above, so a set naming it is refused
        // with INVALID_REQUEST.
        Phone.Returns(ErrorCode.OMSI_INVALID_REQUEST, adapter.PhoneManualTest("s1", "a1", "USB1", Phone.Binary("<Tests><Test Name=\"Radio\"/></Tests>"), new BinaryPublic()));
    }

    [Fact]
    public void ASettingSetIsReadBack()
    {
        OmsiManufacturerAdapter adapter = Phone.Load();
        string xml = "<Settings><Category Name=\"Display\"><Setting Name=\"Brightness\" Value=\"35\"/></Category></Settings>";
        Phone.Returns(ErrorCode.OMSI_OK, adapter.SetSettings("a1", "USB1", Phone.Id, Phone.Binary(xml)));
        BinaryPublic values = new BinaryPublic();
        Phone.Returns(ErrorCode.OMSI_OK, adapter.GetSettings("a1", "USB1", Phone.Id, new Collection<string> { "Display" }, values));
        // Brightness reads back as 35, the value just written, and the Contacts category is absent
        // because only Display was requested.
        Assert.Contains("<Setting Name=\"Brightness\" Value=\"35\"/>", Phone.Text(values));
        Assert.DoesNotContain("Contacts", Phone.Text(values));

        BinaryPublic definition = new BinaryPublic();
        BinaryPublic defaults = new BinaryPublic();
        Phone.Returns(ErrorCode.OMSI_OK, adapter.GetSupportedSettings("a1", "USB1", Phone.Id, true, definition, defaults));
        Assert.Contains("<Setting Name=\"Brightness\"/>", Phone.Text(definition));
        // The defaults still report 70 after 35 was written, so default values do not follow the
        // current settings.
        Assert.Contains("Value=\"70\"", Phone.Text(defaults));
    }

    [Fact]
    public void BadSettingsAreRefused()
    {
        OmsiManufacturerAdapter adapter = Phone.Load();
        Phone.Returns(ErrorCode.OMSI_INVALID_REQUEST, adapter.GetSettings("a1", "USB1", Phone.Id, new Collection<string> { "Radio" }, new BinaryPublic()));
        Phone.Returns(ErrorCode.OMSI_INVALID_REQUEST, adapter.SetSettings("a1", "USB1", Phone.Id, Phone.Binary("<Settings><Category Name=\"Radio\"/></Settings>")));
        // A truncated document gives XML_ERROR, while well-formed XML naming an unknown category
        // gives INVALID_REQUEST.
        Phone.Returns(ErrorCode.OMSI_XML_ERROR, adapter.SetSettings("a1", "USB1", Phone.Id, Phone.Binary("<Settings><Category")));
    }

    [Fact]
    public void QueuedSettingsFilesAreWrittenInOrder()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        Phone.Returns(ErrorCode.OMSI_OK, adapter.QueueSettingsFile("s1", "USB1", File("<Settings><Category Name=\"Display\"><Setting Name=\"Brightness\" Value=\"1\"/></Category></Settings>")));
        Phone.Returns(ErrorCode.OMSI_OK, adapter.QueueSettingsFile("s1", "USB1", File("<Settings><Category Name=\"Display\"><Setting Name=\"Brightness\" Value=\"2\"/></Category></Settings>")));
        // Queuing alone is not checked to change anything; the two queued files are applied by
        // this write, and the later one wins, so Brightness reads 2.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.WriteQueuedSettingsFilesToPhoneAsync("s1", "a1", "USB1"));
        BinaryPublic values = new BinaryPublic();
        adapter.GetSettings("a1", "USB1", Phone.Id, new Collection<string> { "Display" }, values);
        Assert.Contains("Value=\"2\"", Phone.Text(values));

        // The queue is empty again: a second write changes nothing.
        adapter.SetSettings("a1", "USB1", Phone.Id, Phone.Binary("<Settings><Category Name=\"Display\"><Setting Name=\"Brightness\" Value=\"3\"/></Category></Settings>"));
        // SetSettings has just stored 3 directly. If this flush replayed the two earlier files,
        // Brightness would go back to 2, so reading 3 shows they were not applied again.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.WriteQueuedSettingsFilesToPhoneAsync("s1", "a1", "USB1"));
        adapter.GetSettings("a1", "USB1", Phone.Id, new Collection<string> { "Display" }, values);
        Assert.Contains("Value=\"3\"", Phone.Text(values));
    }

    [Fact]
    public void SettingsAreSavedToAFileAndLoadedBack()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        // A fresh temporary path is used, so the save writes to a file that already exists.
        SettingsFilePublic file = new SettingsFilePublic { SettingsType = "Settings", SettingsFilePathName = Path.GetTempFileName() };
        Phone.Returns(ErrorCode.OMSI_OK, adapter.SaveSettingsToFile("s1", "USB1", file, "Display"));
        SettingsData data = new SettingsData();
        Phone.Returns(ErrorCode.OMSI_OK, adapter.LoadSettingsFromFile("s1", "USB1", file, data));
        // The saved file holds the adapter's current Display value of 70, and Contacts is missing
        // because only the Display category was saved.
        Assert.Contains("<Setting Name=\"Brightness\" Value=\"70\"/>", data.Data);
        Assert.DoesNotContain("Contacts", data.Data);

        SettingsFilePublic bad = new SettingsFilePublic { SettingsType = "Settings", SettingsFilePathName = "/nonexistent/dir/settings.xml" };
        // A path inside a directory that does not exist makes the save fail with
        // UNABLE_TO_WRITE_FILE and the load fail with UNABLE_TO_READ_FILE.
        Phone.Returns(ErrorCode.OMSI_UNABLE_TO_WRITE_FILE, adapter.SaveSettingsToFile("s1", "USB1", bad, "Display"));
        Phone.Returns(ErrorCode.OMSI_UNABLE_TO_READ_FILE, adapter.LoadSettingsFromFile("s1", "USB1", bad, new SettingsData()));
    }

    /// <summary>
    /// Writes the XML to a new temporary file and returns a descriptor pointing at it, ready for
    /// QueueSettingsFile. The method name hides System.IO.File inside this class, which is why the
    /// write call below is fully qualified.
    /// </summary>
    private static SettingsFilePublic File(string xml)
    {
        string path = Path.GetTempFileName();
        System.IO.File.WriteAllText(path, xml);
        return new SettingsFilePublic { SettingsType = "Settings", SettingsFilePathName = path };
    }
}
