/*
 * Tests that read phone identity, firmware update options, extended details, model descriptions
 * and usage counters through the adapter. Each call's error code is checked with Phone.Returns,
 * and then the fields the call filled in are compared with fixed expected values. Adapters come
 * from Phone.Online() or Phone.Load(); each test starts from its own fresh adapter. Image and
 * other binary fields are turned into text with Phone.Text before they are compared.
 */
using System.Text;
using Nokia.ApplicationService.OmsiAdapter;
using Xunit;

/// <summary>
/// Phone information, extended information, phone models and usage.
/// </summary>
public class PhoneInfoTests
{
    [Fact]
    public void GetPhoneInfoCarriesThePhoneAndItsUpdates()
    {
        // Both result objects are created by the caller and filled in place by GetPhoneInfo; the
        // returned value is only the error code.
        PhoneInfoPublic info = new PhoneInfoPublic();
        UpdateInformationPublic update = new UpdateInformationPublic();
        Phone.Returns(ErrorCode.OMSI_OK, Phone.Online().GetPhoneInfo("a1", "USB1", true, info, update));

        Assert.Equal("350000000000001", info.PhoneId.ImeiNumber);
        Assert.Equal("80000001", info.PhoneId.EsnNumber);
        Assert.Equal("A0000000000001", info.PhoneId.MeidNumber);
        Assert.Equal("fw-110", info.FirmwareVersion.Id);
        Assert.Equal("1.1.0", info.FirmwareVersion.Version);
        Assert.Equal("PX-100", info.ModelName);
        Assert.Equal("HW-0100-A", info.HardwareId);
        Assert.Equal("SN000123456", info.SerialNumber);
        // The partial backup list keeps its order: the first entry is the default one and the
        // second is not, so the checks use fixed indexes.
        Assert.Equal(2, info.PartialBackupOptionList.Count);
        Assert.Equal("Contacts", info.PartialBackupOptionList[0].Id);
        Assert.True(info.PartialBackupOptionList[0].IsDefault);
        Assert.Equal("Display settings", info.PartialBackupOptionList[1].Description);
        Assert.False(info.PartialBackupOptionList[1].IsDefault);
        Assert.True(info.SupportedFunctions.IsUsageSupported);
        Assert.False(info.SupportedFunctions.IsPartialBackupSupported);
        Assert.True(info.SupportedFunctions.IsSelfTestSupported);
        // The model image is binary, so Phone.Text turns its bytes into a string before it is
        // compared with the expected caption.
        Assert.Equal("PX-100 picture", Phone.Text(info.ModelImage));

        // The update object gets filled only in the call above, where true and a real object were
        // passed; the default firmware id matches the third list entry.
        Assert.Equal(3, update.FirmwareVersionList.Count);
        Assert.Equal("fw-120", update.FirmwareVersionList[2].Id);
        Assert.Equal("Feature release", update.FirmwareVersionList[2].Description);
        Assert.Equal("fw-120", update.DefaultFirmwareVersionId);
        // FirmwareUpdateRecommended is an integer flag, so it is compared with 1 instead of being
        // checked with Assert.True.
        Assert.Equal(1, update.FirmwareUpdateRecommended);
        Assert.True(update.HighLevelUpdateSupported);
    }

    [Fact]
    public void AConnectionWithoutThePhoneIsRefused()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        // The connection id decides the failure: "NONE" gives UNIT_NOT_FOUND and "BT1" gives
        // DEVICE_DISCONNECTED. Both calls pass false with a null update object, and only the error
        // code is checked.
        Phone.Returns(ErrorCode.OMSI_UNIT_NOT_FOUND, adapter.GetPhoneInfo("a1", "NONE", false, new PhoneInfoPublic(), null));
        Phone.Returns(ErrorCode.OMSI_DL_DEVICE_DISCONNECTED, adapter.GetPhoneInfo("a1", "BT1", false, new PhoneInfoPublic(), null));
    }

    [Fact]
    public void ExtendedInfoAndSerialNumberComeFromTheSession()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        PhoneInfoExtPublic info = new PhoneInfoExtPublic();
        Phone.Returns(ErrorCode.OMSI_OK, adapter.GetExtendedPhoneInfo("s1", "USB1", info));
        Assert.Equal("PSN-0001", info.ProductionSerialNumber);
        Assert.Equal("WD-2401", info.AutomaticCustomerWarrantyDateCode);
        Assert.Equal("PRI-3.1", info.PriVersion);
        Assert.Equal("ERI-2.0", info.EriVersion);
        Assert.Equal("PRL-10020", info.PrlVersion);
        Assert.Equal(2, info.NumberOfNams);
        Assert.Equal(1, info.EriSupported);
        Assert.Equal(0, info.PrlSupported);
        // The same connection with session "other" instead of "s1" fails with UNKNOWN_SESSION, so
        // extended info depends on the session id.
        Phone.Returns(ErrorCode.OMSI_UNKNOWN_SESSION, adapter.GetExtendedPhoneInfo("other", "USB1", new PhoneInfoExtPublic()));
    }

    [Fact]
    public void GetAllPhoneModelsListsEveryModel()
    {
        PhoneModelInformationListPublic models = new PhoneModelInformationListPublic();
        Phone.Returns(ErrorCode.OMSI_OK, Phone.Load().GetAllPhoneModels("a1", models));
        Assert.Equal(2, models.Count);
        Assert.Equal("PX-100", models[0].ModelName);
        // ConnectionHardware is compared as a whole sequence, so both the order and the count of
        // the entries matter.
        Assert.Equal(new[] { "USB", "Bluetooth" }, models[0].ConnectionHardware);
        Assert.True(models[0].SupportedFunctions.IsRecoverySupported);
        Assert.Equal("PX-200", models[1].ModelName);
        Assert.False(models[1].SupportedFunctions.IsPartialBackupSupported);
        Assert.True(models[1].SupportedFunctions.IsSettingsSupported);
        Assert.Equal("PX-200 picture", Phone.Text(models[1].ModelImage));
    }

    [Fact]
    public void GetPhoneModelInformationExtDescribesOneModel()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        PhoneModelInformationExtPublic model = new PhoneModelInformationExtPublic();
        Phone.Returns(ErrorCode.OMSI_OK, adapter.GetPhoneModelInformationExt("s1", "a1", "USB1", "PX-200", model));
        Assert.Equal("PX-200", model.ModelName);
        Assert.Equal(new[] { "USB" }, model.ConnectionHardware);
        Assert.False(model.SupportedFunctions.IsRecoverySupported);
        // Here the raw Buffer bytes are compared with the UTF-8 encoding of the caption, instead
        // of going through Phone.Text as the other image checks do.
        Assert.Equal(Encoding.UTF8.GetBytes("PX-200 picture"), model.ModelImage.Buffer);
        // A model name the adapter does not know, PX-999, is refused with INVALID_REQUEST and not
        // with an empty result.
        Phone.Returns(ErrorCode.OMSI_INVALID_REQUEST, adapter.GetPhoneModelInformationExt("s1", "a1", "USB1", "PX-999", new PhoneModelInformationExtPublic()));
    }

    [Fact]
    public void GetUsageInfoNeedsTheConnectedPhonesId()
    {
        OmsiManufacturerAdapter adapter = Phone.Load();
        UsageInfo usage = new UsageInfo();
        Phone.Returns(ErrorCode.OMSI_OK, adapter.GetUsageInfo("a1", "USB1", Phone.Id, usage));
        Assert.Equal(1250, usage.TalkTime);
        Assert.Equal(8760, usage.OperationTime);
        // An identifier whose first value "1" differs from Phone.Id fails with
        // FAILED_IMEI_COMPARISON, so usage is only returned for the matching phone.
        Phone.Returns(ErrorCode.OMSI_FAILED_IMEI_COMPARISON, adapter.GetUsageInfo("a1", "USB1", new PhoneIdentifierPublic("1", "", ""), new UsageInfo()));
    }
}
