/*
 * Runs one session against a phone through a manufacturer module and prints each step's result.
 * The adapter gets an alert listener and a client listener first; the client listener answers
 * every question with the same choice. The module is then loaded, logged on to and configured. The
 * program lists connections, reads phone and firmware data for the first connection, backs up user
 * data and updates the phone with the default firmware on offer.
 */
using System;
using System.Collections.ObjectModel;
using Nokia.ApplicationService.OmsiAdapter;

/// <summary>
/// Drives the phone behind a manufacturer module: Example.exe MODULE [CHOICE], where CHOICE is
/// the answer given to every question (1 = OK, 2 = cancel, 3 = yes, 4 = no; default 1).
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        // A non-numeric second argument makes int.Parse throw before the adapter is created; with
        // no second argument every question is answered with 1.
        int choice = args.Length > 1 ? int.Parse(args[1]) : 1;
        using (OmsiManufacturerAdapter adapter = new OmsiManufacturerAdapter())
        {
            OmsiConnectionAlertListener alerts = new OmsiConnectionAlertListener();
            alerts.PhoneConnected += (sender, e) =>
                Console.WriteLine("alert: {0} {1}", e.Connection.Id, e.Connection.IsPhoneConnected ? "connected" : "disconnected");
            adapter.SetOmsiConnectionAlertListener(alerts);
            OmsiClientListener client = new OmsiClientListener();
            client.OnProgress += (sender, e) =>
                Console.WriteLine("progress: {0} {1}% {2}", e.ActionId, e.Progress.ActivityProgress, e.Progress.ActivityName);
            client.OnUserInteraction += (sender, e) =>
            {
                Console.WriteLine("question: {0} - answering {1}", e.DialogMessage, choice);
                // The lambda captures choice, so every dialog gets the same answer, and
                // IsManufacturerModule is passed back from the event unchanged.
                adapter.SetUserInteractionChoice(choice, e.IsManufacturerModule);
            };
            adapter.SetOmsiClientListener(client);

            // args[0] is read without a length check, so running with no arguments fails here.
            Console.WriteLine("Load: {0}", adapter.Load(args[0], new Collection<string>()));
            adapter.SetModuleWSUrl(new Uri("http://localhost/omsi"));
            Console.WriteLine("LogOn: {0}", adapter.LogOn("demo", "demo password"));
            Console.WriteLine("SetSessionParameters: {0}", adapter.SetSessionParameters("session-1",
                new SessionParametersPublic("en", "GB", false, new ProxySettingsPublic("", "", "", "", ""), null, "demo")));

            DeviceConnectionListPublic connections = new DeviceConnectionListPublic();
            Console.WriteLine("GetAllConnections: {0}", adapter.GetAllConnections("list", connections).ReturnValue);
            for (int i = 0; i < connections.Count; i++)
            {
                Console.WriteLine("  {0} {1} ({2})", connections[i].Id, connections[i].IsPhoneConnected ? "connected" : "disconnected", connections[i].Description);
            }

            PhoneInfoPublic phone = new PhoneInfoPublic();
            UpdateInformationPublic update = new UpdateInformationPublic();
            // The phone and update objects are filled by this call, and the lines below read their
            // fields.
            Console.WriteLine("GetPhoneInfo: {0}", adapter.GetPhoneInfo("info", connections[0].Id, true, phone, update).ReturnValue);
            Console.WriteLine("  {0} IMEI {1}, serial {2}, firmware {3} ({4})", phone.ModelName, phone.PhoneId.ImeiNumber,
                phone.SerialNumber, phone.FirmwareVersion.Version, phone.FirmwareVersion.Id);
            for (int i = 0; i < update.FirmwareVersionList.Count; i++)
            {
                Console.WriteLine("  on offer: {0} {1} {2}", update.FirmwareVersionList[i].Id, update.FirmwareVersionList[i].Version, update.FirmwareVersionList[i].Description);
            }
            Console.WriteLine("  default {0}, recommended {1}", update.DefaultFirmwareVersionId, update.FirmwareUpdateRecommended);

            BackupInfo backup = new BackupInfo();
            // C# evaluates arguments left to right, so backup.Id is read after BackupUserData
            // returns and shows the value that call wrote.
            Console.WriteLine("BackupUserData: {0} ({1})", adapter.BackupUserData("backup", connections[0].Id, phone.PhoneId, true,
                new Collection<string>(), new Collection<string>(), backup).ReturnValue, backup.Id);
            // This depends on GetPhoneInfo having run, because the firmware id comes from
            // update.DefaultFirmwareVersionId.
            Console.WriteLine("UpdatePhone: {0}", adapter.UpdatePhone("update", connections[0].Id, phone.PhoneId, false, phone.ModelName,
                1, false, update.DefaultFirmwareVersionId, "").ReturnValue);
            adapter.ModuleShutdown();
        }
        // The exit code is 0 whatever the printed return values were.
        return 0;
    }
}
