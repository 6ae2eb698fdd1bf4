/*
 * Lets native module code call back into managed listeners, and converts data between native
 * objects and the public managed ones. CreateOmsiClient and CreateConnectionAlert allocate native
 * blocks whose first pointer refers to a shared static table of callbacks. The module calls
 * through that table into OnProgress, OnUserInteraction and OnPhoneConnected, which reach the
 * listener through a GCHandle stored in the block. SetClientListener and
 * SetConnectionAlertListener replace that handle, and FreeListener releases it. OnUserInteraction
 * blocks the calling thread on the client's event until SetUserInteractionResult stores a choice
 * and signals it. The remaining helpers build or read native binaries, string lists, phone
 * identifiers and function-support flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Nokia.ApplicationService.OmsiAdapter
{
    /// <summary>
    /// The native client handed to the module: a COmsiClient followed by the managed listener
    /// (a GCHandle), the event the module thread waits on for a user's choice, and that choice.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct OmsiClientImpl
    {
        /// <summary>
        /// Must stay first. CreateOmsiClient writes the callback table over the first pointer-sized
        /// bytes of the block and treats the bytes from offset 4 as a std.wstring, so a field added
        /// before it would shift both.
        /// </summary>
        internal COmsiClient Client;
        /// <summary>
        /// A GCHandle stored as IntPtr, or IntPtr.Zero when no listener is set. Every callback
        /// checks for zero before it uses the handle.
        /// </summary>
        internal IntPtr Listener;
        /// <summary>
        /// Created by CreateOmsiClient with manual reset off and initially unsignaled. Each
        /// SetEvent therefore releases one wait, and the event then resets itself.
        /// </summary>
        internal unsafe void* ChoiceMade;
        /// <summary>
        /// Reset to 0 at the start of each question and returned to the module as the answer.
        /// </summary>
        internal uint Choice;
    }

    /// <summary>
    /// The native connection alert handed to the module: a vptr and the managed listener.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct OmsiConnectionAlert
    {
        /// <summary>
        /// Set to the shared connection-alert table, through which the module reaches
        /// OnPhoneConnected.
        /// </summary>
        internal IntPtr VPtr;
        internal IntPtr Listener;
    }

    /// <summary>
    /// Joins the native clients and alert to their managed listeners, and copies data between
    /// native objects and the public ones.
    /// </summary>
    internal static unsafe class OmsiHelper
    {
        /// <summary>
        /// Built once when the class is initialized and shared by every client. Each lambda
        /// receives the object pointer first and casts the IntPtr arguments back to their native
        /// types. The first three return IntPtr.Zero because they have no result, and the fourth
        /// returns the user's choice widened to IntPtr. The first two forward straight to Module1,
        /// while progress and user interaction go to the managed listener.
        /// </summary>
        private static readonly IntPtr clientVTable = Module1.MakeVTable(
            (Module1.NativeMethod1)((e, a) => { Module1.SetClientWsUrl((COmsiClient*)e, (char*)a); return IntPtr.Zero; }),
            (Module1.NativeMethod3)((e, a, b, c) => { Module1.ReportClientAction((COmsiClient*)e, (char*)a, (ErrorCode)(int)b, (char*)c); return IntPtr.Zero; }),
            (Module1.NativeMethod2)((e, a, b) => { OnProgress((OmsiClientImpl*)e, (char*)a, (CProgress*)b); return IntPtr.Zero; }),
            (Module1.NativeMethod8)((e, a, b, c, d, f, g, h, i) => (IntPtr)OnUserInteraction((OmsiClientImpl*)e, (char*)a, (int)b, (int)c, (char*)d, (char*)f, (char**)g, (int)h, (int)i)));

        /// <summary>
        /// A single-entry table shared by every connection alert. Its one callback carries a
        /// connection id, a flag that is nonzero for connected, and a description.
        /// </summary>
        private static readonly IntPtr connectionAlertVTable = Module1.MakeVTable(
            (Module1.NativeMethod3)((e, a, b, c) => { OnPhoneConnected((OmsiConnectionAlert*)e, (char*)a, (int)b, (char*)c); return IntPtr.Zero; }));

        internal static OmsiClientImpl* CreateOmsiClient()
        {
            // The memory comes from Module1.@new so that DestroyOmsiClient can hand it back to
            // Module1.delete. The table pointer is written into the first bytes before the string
            // is constructed.
            OmsiClientImpl* client = (OmsiClientImpl*)Module1.@new((uint)sizeof(OmsiClientImpl));
            *(IntPtr*)client = clientVTable;
            // Constructs the std.wstring 4 bytes into the block. DestroyOmsiClient destroys it at
            // the same offset, so the two offsets must agree.
            Module1.ConstructString((std.wstring*)((byte*)client + 4));
            client->Listener = IntPtr.Zero;
            client->ChoiceMade = Module1.CreateEventW(null, 0, 0, null);
            client->Choice = 0u;
            return client;
        }

        /// <summary>
        /// Releases what CreateOmsiClient acquired, in the order listener, event, string. Bit 0 of
        /// flags decides whether the block itself goes back to Module1.delete; with flags 0 the
        /// memory stays allocated for its owner.
        /// </summary>
        internal static void DestroyOmsiClient(OmsiClientImpl* client, uint flags)
        {
            FreeListener(&client->Listener);
            Module1.CloseHandle(client->ChoiceMade);
            Module1.DestroyString((std.wstring*)((byte*)client + 4));
            if ((flags & 1u) != 0u)
            {
                Module1.delete(client);
            }
        }

        /// <summary>
        /// Same allocation pattern as CreateOmsiClient, but the alert holds only the table pointer
        /// and a listener handle, which starts at zero.
        /// </summary>
        internal static OmsiConnectionAlert* CreateConnectionAlert()
        {
            OmsiConnectionAlert* alert = (OmsiConnectionAlert*)Module1.@new((uint)sizeof(OmsiConnectionAlert));
            alert->VPtr = connectionAlertVTable;
            alert->Listener = IntPtr.Zero;
            return alert;
        }

        /// <summary>
        /// The listener is a struct: the boxed copy held here shares its handler list with the
        /// caller's once a handler has been added.
        /// </summary>
        internal static void SetClientListener(OmsiClientImpl* client, OmsiClientListener listener)
        {
            // Frees any earlier handle first, so repeated calls keep only one handle alive.
            // GCHandle.Alloc boxes the struct and keeps that box reachable until FreeListener
            // frees it.
            FreeListener(&client->Listener);
            client->Listener = GCHandle.ToIntPtr(GCHandle.Alloc(listener));
        }

        internal static void SetConnectionAlertListener(OmsiConnectionAlert* alert, OmsiConnectionAlertListener listener)
        {
            FreeListener(&alert->Listener);
            alert->Listener = GCHandle.ToIntPtr(GCHandle.Alloc(listener));
        }

        /// <summary>
        /// Hands the user's choice to the client and wakes the module thread waiting for it.
        /// </summary>
        internal static void SetUserInteractionResult(OmsiClientImpl* client, uint choice)
        {
            // Choice is stored before the event is set, so the woken thread reads the new value.
            // If this is called while OnUserInteraction is still inside the listener call, the
            // event stays signaled and the later wait returns at once, so answering synchronously
            // also works.
            client->Choice = choice;
            Module1.SetEvent(client->ChoiceMade);
        }

        /// <summary>
        /// Frees the handle and writes zero back through the pointer. A second call then does
        /// nothing, and callbacks see no listener.
        /// </summary>
        private static void FreeListener(IntPtr* listener)
        {
            if (*listener != IntPtr.Zero)
            {
                GCHandle.FromIntPtr(*listener).Free();
                *listener = IntPtr.Zero;
            }
        }

        private static void OnProgress(OmsiClientImpl* client, char* actionId, CProgress* progress)
        {
            // With no listener, the progress report is dropped.
            if (client->Listener != IntPtr.Zero)
            {
                // Each report is copied into a fresh ProgressPublic, so the listener never
                // receives a pointer into native memory. The sender passed on is null.
                ProgressPublic progressPublic = new ProgressPublic();
                progressPublic.ActivityCode = Module1.GetProgressStep(progress);
                progressPublic.ActivityName = new string(Module1.GetProgressMessage(progress));
                progressPublic.ActivityProgress = (int)Module1.GetProgressPercent(progress);
                progressPublic.TotalActionProgress = Module1.GetProgressTotal(progress);
                ((OmsiClientListener)GCHandle.FromIntPtr(client->Listener).Target).CallOnProgress(null, new string(actionId), progressPublic);
            }
        }

        /// <summary>
        /// Raises the question and blocks the module thread until SetUserInteractionResult answers
        /// it; with no listener the choice stays 0, which is no answer.
        /// </summary>
        private static uint OnUserInteraction(OmsiClientImpl* client, char* actionId, int dialogCode, int dialogType,
            char* dialogTitle, char* dialogMessage, char** texts, int textCount, int choiceSet)
        {
            // Cleared first, so a missing listener returns 0 to the module.
            client->Choice = 0u;
            if (client->Listener != IntPtr.Zero)
            {
                Collection<string> textCollection = new Collection<string>();
                // texts holds textCount native strings. With a textCount of 0 or less, the
                // listener gets an empty collection.
                for (int i = 0; i < textCount; i++)
                {
                    textCollection.Add(new string(texts[i]));
                }
                ((OmsiClientListener)GCHandle.FromIntPtr(client->Listener).Target).CallOnUserInteraction(null, new string(actionId),
                    dialogCode, dialogType, new string(dialogTitle), new string(dialogMessage), textCollection, choiceSet);
                // 0xFFFFFFFF is INFINITE: the module's thread stays here until
                // SetUserInteractionResult signals ChoiceMade.
                Module1.WaitForSingleObject(client->ChoiceMade, 0xFFFFFFFFu);
            }
            return client->Choice;
        }

        private static void OnPhoneConnected(OmsiConnectionAlert* alert, char* connectionId, int isPhoneConnected, char* description)
        {
            // isPhoneConnected becomes a bool by a nonzero test, so any nonzero value, for example
            // 2, means connected.
            if (alert->Listener != IntPtr.Zero)
            {
                ((OmsiConnectionAlertListener)GCHandle.FromIntPtr(alert->Listener).Target).CallOnPhoneConnected(
                    new string(connectionId), isPhoneConnected != 0, new string(description));
            }
        }

        /// <summary>
        /// Replaces the target's bytes with the source's.
        /// </summary>
        internal static void CopyBytes(Collection<byte> source, Collection<byte> target)
        {
            // The target is cleared before copying, so source and target must be different
            // collections; passing the same one would leave it empty.
            target.Clear();
            foreach (byte value in source)
            {
                target.Add(value);
            }
        }

        internal static Collection<byte> ReadBinary(CBinary* binary)
        {
            Collection<byte> bytes = new Collection<byte>();
            // GetBinarySize is read on each pass, and each byte is fetched through GetBinaryData.
            // A size of 0 gives an empty collection.
            for (uint i = 0; i < Module1.GetBinarySize(binary); i++)
            {
                bytes.Add(Module1.GetBinaryData(binary)[i]);
            }
            return bytes;
        }

        /// <summary>
        /// A native binary holding the public one's bytes, or null for null.
        /// </summary>
        internal static CBinary* CreateBinary(IBinaryPublic source)
        {
            if (source == null)
            {
                return null;
            }
            // Copies BufferSize bytes into a managed array and pins it only for the SetBinaryData
            // call. With BufferSize 0 the array is empty, and fixed on an empty array yields a
            // null pointer, so SetBinaryData gets null and length 0.
            CBinary* binary = Module1.ConstructBinary((CBinary*)Module1.@new((uint)sizeof(CBinary)));
            byte[] bytes = new byte[source.BufferSize];
            source.Buffer.CopyTo(bytes, 0);
            fixed (byte* data = bytes)
            {
                Module1.SetBinaryData(binary, data, (uint)bytes.Length);
            }
            return binary;
        }

        internal static CStringList* CreateStringList(IEnumerable<string> strings)
        {
            CStringList* list = Module1.ConstructStringList((CStringList*)Module1.@new((uint)sizeof(CStringList)));
            // A null sequence gives an empty native list, which callers use for output lists that
            // the module fills.
            if (strings != null)
            {
                foreach (string text in strings)
                {
                    // Each string is pinned only for its AddString call. A null entry pins to a
                    // null pointer.
                    fixed (char* p = text)
                    {
                        Module1.AddString(list, p);
                    }
                }
            }
            return list;
        }

        internal static void ReadStringList(CStringList* list, Collection<string> strings)
        {
            // Appends to strings without clearing it, so entries already there stay ahead of the
            // native ones.
            for (uint i = 0; i < Module1.GetStringListCount(list); i++)
            {
                strings.Add(new string(Module1.GetStringListAt(list, i)));
            }
        }

        /// <summary>
        /// A native identifier made from the public one with the Module1 setters, or null for null.
        /// </summary>
        internal static CPhoneIdentifier* CreatePhoneIdentifier(IPhoneIdentifierPublic phoneId)
        {
            if (phoneId == null)
            {
                return null;
            }
            CPhoneIdentifier* identifier = Module1.ConstructPhoneIdentifier((CPhoneIdentifier*)Module1.@new((uint)sizeof(CPhoneIdentifier)));
            // All three numbers stay pinned across the three setters. Any null number is passed as
            // a null pointer.
            fixed (char* imei = phoneId.ImeiNumber, esn = phoneId.EsnNumber, meid = phoneId.MeidNumber)
            {
                Module1.SetPhoneImei(identifier, imei);
                Module1.SetPhoneEsn(identifier, esn);
                Module1.SetPhoneMeid(identifier, meid);
            }
            return identifier;
        }

        internal static void CopyFunctionSupport(CFunctionSupport* functionSupport, IFunctionSupportPublic target)
        {
            // Each native flag maps to true when it is nonzero.
            target.IsUsageSupported = Module1.GetUsageSupported(functionSupport) != 0;
            target.IsBackupSupported = Module1.GetBackupSupported(functionSupport) != 0;
            target.IsPartialBackupSupported = Module1.GetPartialBackupSupported(functionSupport) != 0;
            target.IsRecoverySupported = Module1.GetRecoverySupported(functionSupport) != 0;
            target.IsSettingsSupported = Module1.GetSettingsSupported(functionSupport) != 0;
            target.IsSelfTestSupported = Module1.GetSelfTestSupported(functionSupport) != 0;
        }
    }
}
