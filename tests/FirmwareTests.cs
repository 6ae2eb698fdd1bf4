/*
 * Drives firmware and user-data operations through an adapter loaded with Phone.Description,
 * checking each result code with Phone.Returns. Recovery information lists the offer lines for the
 * model, narrowed by the session's firmware filter. UpdatePhone needs an OK answer from the client
 * listener, reports the connection dropping and coming back, and changes the firmware that
 * GetPhoneInfo reports. Backup and restore are checked through the Display brightness setting:
 * SetBrightness writes a value, Brightness reads the Display category back as text, and a restore
 * brings back the value stored when the backup was taken.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Nokia.ApplicationService.OmsiAdapter;
using Xunit;

/// <summary>
/// Recovery update information, the firmware filter, phone updates, backup and restore.
/// </summary>
public class FirmwareTests
{
    /// <summary>
    /// Answer given to every user-interaction question in this class, so updates are allowed to
    /// proceed.
    /// </summary>
    private const int OMSI_ID_OK = 1;

    [Fact]
    public void GetRecoveryUpdateInformationOffersTheModelsVersions()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        UpdateInformationPublic update = new UpdateInformationPublic();
        // PX-100 is the model with offer lines in the description, so all three are returned and
        // the newest, fw-120, is the default.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.GetRecoveryUpdateInformation("a1", "USB1", "PX-100", update));
        Assert.Equal(new[] { "fw-100", "fw-110", "fw-120" }, Ids(update));
        Assert.Equal("fw-120", update.DefaultFirmwareVersionId);
        // A model with no offers is refused as an invalid request.
        Phone.Returns(ErrorCode.OMSI_INVALID_REQUEST, adapter.GetRecoveryUpdateInformation("a1", "USB1", "PX-999", new UpdateInformationPublic()));
    }

    [Fact]
    public void TheFirmwareFilterOffersOlderVersionsOnlyWithDowngrade()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        // With filter arguments (1, 0) and the phone on fw-110, only the newer fw-120 is offered.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.SetFirmwareVersionFilter("s1", 1, 0));
        UpdateInformationPublic newer = new UpdateInformationPublic();
        adapter.GetRecoveryUpdateInformation("a1", "USB1", "PX-100", newer);
        Assert.Equal(new[] { "fw-120" }, Ids(newer));
        // Under this filter, an update to the older fw-100 is refused as an invalid request
        // instead of only being hidden from the list.
        Phone.Returns(ErrorCode.OMSI_INVALID_REQUEST, adapter.UpdatePhone("a1", "USB1", Phone.Id, false, "PX-100", 1, false, "fw-100", ""));

        // Changing only the last argument to 1 brings back the older fw-100; the installed fw-110
        // is still left out.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.SetFirmwareVersionFilter("s1", 1, 1));
        UpdateInformationPublic withOlder = new UpdateInformationPublic();
        adapter.GetRecoveryUpdateInformation("a1", "USB1", "PX-100", withOlder);
        Assert.Equal(new[] { "fw-100", "fw-120" }, Ids(withOlder));
    }

    [Fact]
    public void AnUpdateChangesTheFirmwareAndRestartsThePhone()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        OmsiClientListener client = new OmsiClientListener();
        client.OnUserInteraction += (sender, e) => adapter.SetUserInteractionChoice(OMSI_ID_OK, e.IsManufacturerModule);
        adapter.SetOmsiClientListener(client);
        OmsiConnectionAlertListener alerts = new OmsiConnectionAlertListener();
        List<bool> states = new List<bool>();
        alerts.PhoneConnected += (sender, e) => states.Add(e.Connection.IsPhoneConnected);
        adapter.SetOmsiConnectionAlertListener(alerts);

        Phone.Returns(ErrorCode.OMSI_OK, adapter.UpdatePhone("a1", "USB1", Phone.Id, false, "PX-100", 1, false, "fw-120", ""));
        // The alert listener records the connection going down and coming back during the update,
        // as false then true.
        Assert.Equal(new[] { false, true }, states);
        PhoneInfoPublic info = new PhoneInfoPublic();
        adapter.GetPhoneInfo("a2", "USB1", false, info, null);
        Assert.Equal("fw-120", info.FirmwareVersion.Id);
        // A firmware id absent from the offer lines is refused as an invalid request.
        Phone.Returns(ErrorCode.OMSI_INVALID_REQUEST, adapter.UpdatePhone("a3", "USB1", Phone.Id, false, "PX-100", 1, false, "fw-999", ""));
        // A phone identifier whose first field differs from the identity line fails the IMEI
        // comparison.
        Phone.Returns(ErrorCode.OMSI_FAILED_IMEI_COMPARISON, adapter.UpdatePhone("a4", "USB1", new PhoneIdentifierPublic("1", "", ""), false, "PX-100", 1, false, "fw-100", ""));
    }

    [Fact]
    public void APartialBackupNamesTheOptionsThePhoneLacks()
    {
        OmsiManufacturerAdapter adapter = Phone.Load();
        Collection<string> failed = new Collection<string>();
        BackupInfo backup = new BackupInfo();
        // The description lists only Contacts and Display as backup options, so Photos comes back
        // in the failed collection while the backup still succeeds and gets an id.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.BackupUserData("a1", "USB1", Phone.Id, false, new Collection<string> { "Contacts", "Photos" }, failed, backup));
        Assert.Equal(new[] { "Photos" }, failed);
        Assert.False(string.IsNullOrEmpty(backup.Id));
    }

    [Fact]
    public void RestoreBringsTheUserDataBackAndKeepsTheBackupOnlyWhenAsked()
    {
        OmsiManufacturerAdapter adapter = Phone.Load();
        BackupInfo backup = new BackupInfo();
        // The backup is taken while Brightness still holds the description's value of 70.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.BackupUserData("a1", "USB1", Phone.Id, true, null, new Collection<string>(), backup));
        SetBrightness(adapter, "10");

        // Two restores succeed, with last arguments 1 and then 0, and a third fails; so 1 keeps
        // the backup and 0 removes it after use.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.RestoreUserData("a2", "USB1", Phone.Id, backup.Id, 1, new Collection<string>()));
        Assert.Contains("Value=\"70\"", Brightness(adapter));
        SetBrightness(adapter, "20");
        Phone.Returns(ErrorCode.OMSI_OK, adapter.RestoreUserData("a3", "USB1", Phone.Id, backup.Id, 0, new Collection<string>()));
        Assert.Contains("Value=\"70\"", Brightness(adapter));
        // The previous restore used 0, so the backup is gone and the module reports the file as
        // not found.
        Phone.Returns(ErrorCode.OMSI_FILE_NOT_FOUND, adapter.RestoreUserData("a4", "USB1", Phone.Id, backup.Id, 0, new Collection<string>()));
    }

    private static void SetBrightness(OmsiManufacturerAdapter adapter, string value)
    {
        // The XML names the Display category and the Brightness setting from the description's
        // setting line, with value placed as the attribute text.
        string xml = "<Settings><Category Name=\"Display\"><Setting Name=\"Brightness\" Value=\"" + value + "\"/></Category></Settings>";
        Phone.Returns(ErrorCode.OMSI_OK, adapter.SetSettings("a1", "USB1", Phone.Id, Phone.Binary(xml)));
    }

    private static string Brightness(OmsiManufacturerAdapter adapter)
    {
        BinaryPublic values = new BinaryPublic();
        // Reads back only the Display category, decoded as UTF-8 text, so callers can search it
        // for the Value attribute.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.GetSettings("a1", "USB1", Phone.Id, new Collection<string> { "Display" }, values));
        return Phone.Text(values);
    }

    /// <summary>
    /// Copies firmware ids in list order so they can be compared with an expected array.
    /// </summary>
    private static List<string> Ids(UpdateInformationPublic update)
    {
        List<string> ids = new List<string>();
        for (int i = 0; i < update.FirmwareVersionList.Count; i++)
        {
            ids.Add(update.FirmwareVersionList[i].Id);
        }
        return ids;
    }
}
