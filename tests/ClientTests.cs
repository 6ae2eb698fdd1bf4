/*
 * Exercises the adapter's client-side callbacks against a module loaded through Phone: the
 * connection list it fills, the alert listener that marks a listed connection as connected, and
 * the client listeners that receive progress and user-interaction questions. Questions are
 * answered inside the handler by calling SetUserInteractionChoice with the event's
 * IsManufacturerModule flag, so the answer goes back to the module that asked. In these tests
 * CANCEL ends an update with a no-permission result, while OK lets it run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Nokia.ApplicationService.OmsiAdapter;
using Xunit;

/// <summary>
/// Connections, connection alerts, progress and user questions.
/// </summary>
public class ClientTests
{
    /// <summary>
    /// Choice values handed to SetUserInteractionChoice: here OK lets an update run, CANCEL refuses
    /// it, and YES marks a manual test as passed.
    /// </summary>
    private const int OMSI_ID_OK = 1;
    private const int OMSI_ID_CANCEL = 2;
    private const int OMSI_ID_YES = 3;

    [Fact]
    public void GetAllConnectionsListsEveryConnection()
    {
        DeviceConnectionListPublic connections = new DeviceConnectionListPublic();
        // Load gives an adapter without a session, which is enough for GetAllConnections; the two
        // entries come in the same order as the connection lines in Phone.Description.
        Phone.Returns(ErrorCode.OMSI_OK, Phone.Load().GetAllConnections("a1", connections));
        Assert.Equal(2, connections.Count);
        Assert.Equal("USB1", connections[0].Id);
        Assert.True(connections[0].IsPhoneConnected);
        Assert.Equal("USB cable", connections[0].Description);
        Assert.Equal("BT1", connections[1].Id);
        Assert.False(connections[1].IsPhoneConnected);
        Assert.Equal("Bluetooth", connections[1].Description);
    }

    [Fact]
    public void AnAlertUpdatesTheListedConnection()
    {
        // The appended connection line is marked pending, so the third port starts out
        // disconnected and, as the asserts below show, later raises a connected alert.
        OmsiManufacturerAdapter adapter = Phone.Load(Phone.Description + "connection USB2 pending \"Second port\"\n");
        OmsiConnectionAlertListener listener = new OmsiConnectionAlertListener();
        ManualResetEvent alerted = new ManualResetEvent(false);
        ConnectionEventArgs alert = null;
        adapter.SetOmsiConnectionAlertListener(listener);
        // Subscribed after the adapter, so the adapter has updated its list when this runs.
        listener.PhoneConnected += (sender, e) => { alert = e; alerted.Set(); };
        // Another listener's first subscriber must not take this listener's handlers away.
        new OmsiConnectionAlertListener().PhoneConnected += (sender, e) => { };
        // The list is filled before the alert is awaited; the last assert shows the adapter
        // updates the entry held in this same list object.
        DeviceConnectionListPublic connections = new DeviceConnectionListPublic();
        adapter.GetAllConnections("a1", connections);
        Assert.False(connections[2].IsPhoneConnected);

        // Waits up to five seconds because the alert arrives asynchronously; a false result means
        // no PhoneConnected event came in time.
        Assert.True(alerted.WaitOne(5000));
        Assert.Equal("USB2", alert.Connection.Id);
        Assert.True(alert.Connection.IsPhoneConnected);
        Assert.True(connections[2].IsPhoneConnected);
    }

    [Fact]
    public void TheManufacturerListenerGetsProgressAndTheAnswerDecides()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        OmsiClientListener listener = new OmsiClientListener();
        List<ProgressEventArgs> progress = new List<ProgressEventArgs>();
        // The handler reads this variable each time a question arrives, so changing it between the
        // two UpdatePhone calls changes the answer without re-subscribing.
        int answer = OMSI_ID_CANCEL;
        listener.OnProgress += (sender, e) => progress.Add(e);
        listener.OnUserInteraction += (sender, e) => adapter.SetUserInteractionChoice(answer, e.IsManufacturerModule);
        adapter.SetOmsiClientListener(listener);

        // Answering CANCEL stops the update with OMSI_NO_PERMISSION before any progress is
        // reported.
        Phone.Returns(ErrorCode.OMSI_NO_PERMISSION, adapter.UpdatePhone("a1", "USB1", Phone.Id, false, "PX-100", 1, false, "fw-120", ""));
        Assert.Empty(progress);
        answer = OMSI_ID_OK;
        // A new action id lets progress[0] be tied to this second call.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.UpdatePhone("a2", "USB1", Phone.Id, false, "PX-100", 1, false, "fw-120", ""));
        Assert.NotEmpty(progress);
        Assert.All(progress, e => Assert.True(e.IsManufacturerModule));
        Assert.Equal("a2", progress[0].ActionId);
        Assert.NotEqual("", progress[0].Progress.ActivityName);
    }

    [Fact]
    public void TheExternalListenerGetsTheQuestionsOfSessionCalls()
    {
        OmsiManufacturerAdapter adapter = Phone.Online();
        OmsiClientListener manufacturer = new OmsiClientListener();
        OmsiClientListener external = new OmsiClientListener();
        List<UserInteractionEventArgs> questions = new List<UserInteractionEventArgs>();
        bool manufacturerAsked = false;
        // If this handler ran, manufacturerAsked would be set; the test expects a session call
        // such as PhoneManualTest to ask only the listener set through SetOmsiClientListenerExt.
        manufacturer.OnUserInteraction += (sender, e) => { manufacturerAsked = true; adapter.SetUserInteractionChoice(OMSI_ID_CANCEL, e.IsManufacturerModule); };
        external.OnUserInteraction += (sender, e) => { questions.Add(e); adapter.SetUserInteractionChoice(OMSI_ID_YES, e.IsManufacturerModule); };
        adapter.SetOmsiClientListener(manufacturer);
        adapter.SetOmsiClientListenerExt(external);

        BinaryPublic result = new BinaryPublic();
        // The test list names Vibra, which the description marks as ask with its question text;
        // answering YES puts Result="Passed" in the result XML.
        Phone.Returns(ErrorCode.OMSI_OK, adapter.PhoneManualTest("s1", "a1", "USB1", Phone.Binary("<Tests><Test Name=\"Vibra\"/></Tests>"), result));
        Assert.False(manufacturerAsked);
        Assert.Single(questions);
        Assert.False(questions[0].IsManufacturerModule);
        Assert.Equal("Did the phone vibrate?", questions[0].DialogMessage);
        Assert.Contains("Result=\"Passed\"", Phone.Text(result));
    }
}
