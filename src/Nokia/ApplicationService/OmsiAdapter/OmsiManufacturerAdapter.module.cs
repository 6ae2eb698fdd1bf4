/*
 * Implements the adapter jobs by calling a native manufacturer module through two interfaces
 * obtained in Load. The constructor creates two native clients, a connection alert, a data handler
 * and a zeroed DLL factory. Load loads the module, hands each interface its client and the alert,
 * and records the method names the module reports as unimplemented. Each job first asks
 * IsMethodNotImplemented, given a stack trace of the call, and returns a not-implemented result
 * instead of calling the module. Otherwise it allocates native arguments, calls a numbered vtable
 * slot as a thiscall function pointer, copies results only on OMSI_OK, and deletes the native
 * objects it made.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Nokia.ApplicationService.OmsiAdapter
{
    /// <summary>
    /// The IOmsiAdapter jobs: each builds the native objects the module fills, calls the module
    /// through its vtable (slots as in stubs/omsi.h) and reads the results into the public objects.
    /// </summary>
    public unsafe partial class OmsiManufacturerAdapter : IOmsiAdapter, IDisposable
    {
        /// <summary>
        /// Two separate clients give the base and Ext interfaces their own listener slot, choice
        /// and event; Load gives m_omsiClient to the base interface and m_omsiClientExt to the Ext
        /// one. The unimplemented-name list and the connection list start empty.
        /// </summary>
        public OmsiManufacturerAdapter()
        {
            m_omsiClient = OmsiHelper.CreateOmsiClient();
            m_omsiClientExt = OmsiHelper.CreateOmsiClient();
            m_omsiConnectionAlert = OmsiHelper.CreateConnectionAlert();
            m_dataHandler = Module1.ConstructManufacturerDataHandler((CManufacturerDataHandler*)Module1.@new((uint)sizeof(CManufacturerDataHandler)));
            // The factory is zeroed with default rather than by a native constructor, before
            // LoadManufacturerModule uses it.
            m_dllInterfaceFactory = (CDLLInterfaceFactory*)Module1.@new((uint)sizeof(CDLLInterfaceFactory));
            *m_dllInterfaceFactory = default(CDLLInterfaceFactory);
            m_unImplementedMethods = new Collection<string>();
            m_deviceConnections = new DeviceConnectionListPublic();
        }

        /// <summary>
        /// Must run before any job, because it sets m_omsiManufacturer and m_omsiManufacturerExt.
        /// On failure the loader's code is returned unchanged and both pointers keep their old
        /// values. A name is added to unImplementedMethods only when it is not already recorded, so
        /// a name reported by both interfaces, or again by a second Load, appears once. For
        /// example, if both interfaces report GetSettings, it is added a single time.
        /// </summary>
        public override int Load(string path, Collection<string> unImplementedMethods)
        {
            if (string.IsNullOrEmpty(path))
            {
                return (int)ErrorCode.OMSI_MODULE_NOT_SET;
            }

            // Only the directory part is kept; a bare file name gives an empty string.
            dllPath = Path.GetDirectoryName(path);
            IOmsiManufacturer* manufacturer;
            IOmsiManufacturerExt* manufacturerExt;
            ErrorCode code;
            fixed (char* p = path)
            {
                code = Module1.LoadManufacturerModule(m_dllInterfaceFactory, p, &manufacturer, &manufacturerExt);
            }
            if (code != ErrorCode.OMSI_OK)
            {
                return (int)code;
            }

            // After storing the interfaces, slot 1 of each receives its client and slot 2 of the
            // base interface receives the alert. From then on, the module can call back into
            // OmsiHelper.
            m_omsiManufacturer = manufacturer;
            m_omsiManufacturerExt = manufacturerExt;
            ((delegate* unmanaged[Thiscall]<void*, void*, void>)Module1.Slot(manufacturer, 1))(manufacturer, m_omsiClient);
            ((delegate* unmanaged[Thiscall]<void*, void*, void>)Module1.Slot(manufacturerExt, 1))(manufacturerExt, m_omsiClientExt);
            ((delegate* unmanaged[Thiscall]<void*, void*, void>)Module1.Slot(manufacturer, 2))(manufacturer, m_omsiConnectionAlert);

            // One empty list is filled by slot 0 of both interfaces in turn. It is then copied out
            // and deleted before the names are merged.
            CStringList* methodNames = OmsiHelper.CreateStringList(null);
            ((delegate* unmanaged[Thiscall]<void*, void*, void>)Module1.Slot(manufacturer, 0))(manufacturer, methodNames);
            ((delegate* unmanaged[Thiscall]<void*, void*, void>)Module1.Slot(manufacturerExt, 0))(manufacturerExt, methodNames);
            Collection<string> names = new Collection<string>();
            OmsiHelper.ReadStringList(methodNames, names);
            Module1.DeleteStringList(methodNames, 1);
            foreach (string name in names)
            {
                if (!m_unImplementedMethods.Contains(name))
                {
                    m_unImplementedMethods.Add(name);
                    unImplementedMethods.Add(name);
                }
            }
            return (int)ErrorCode.OMSI_OK;
        }

        /// <summary>
        /// Calls slot 3 of the base interface, then clears both interface pointers and unloads the
        /// libraries through the factory. The clients and the alert stay allocated.
        /// </summary>
        public override void ModuleShutdown()
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return;
            }

            ((delegate* unmanaged[Thiscall]<void*, void>)Module1.Slot(m_omsiManufacturer, 3))(m_omsiManufacturer);
            m_omsiManufacturer = null;
            m_omsiManufacturerExt = null;
            Module1.FreeDllLibraries(m_dllInterfaceFactory);
        }

        public override int LogOn(string userName, string password)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return (int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED;
            }

            fixed (char* u = userName, p = password)
            {
                // Base slot 4; the module's code is returned as it is.
                return ((delegate* unmanaged[Thiscall]<void*, char*, char*, int>)Module1.Slot(m_omsiManufacturer, 4))(m_omsiManufacturer, u, p);
            }
        }

        public override int SetSessionParameters(string sessionId, ISessionParametersPublic sessionParameters)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return (int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED;
            }

            // sessionParameters must not be null. A null ProxySettings or ClientWSUrl is passed as
            // null pointers, since each ?. result pins to null.
            IProxySettingsPublic proxy = sessionParameters.ProxySettings;
            CSessionParameters* parameters = (CSessionParameters*)Module1.@new((uint)sizeof(CSessionParameters));
            fixed (char* s = sessionId, language = sessionParameters.Language, country = sessionParameters.Country,
                url = sessionParameters.ClientWSUrl?.ToString(), user = sessionParameters.UserName,
                address = proxy?.Address, port = proxy?.Port, proxyUser = proxy?.UserName, password = proxy?.Password,
                script = proxy?.AutoConfigScript)
            {
                Module1.ConstructSessionParameters(parameters, language, country, sessionParameters.IsOfflineMode ? 1 : 0, url, user);
                // The proxy settings are constructed in place, 64 bytes into the session
                // parameters block, so they share its allocation.
                Module1.ConstructProxySettings((CProxySettings*)((byte*)parameters + 64), address, port, proxyUser, password, script);
                // The call happens inside fixed, so every string stays pinned while the module
                // reads it. The parameters are deleted before the code is returned.
                int code = ((delegate* unmanaged[Thiscall]<void*, char*, void*, int>)Module1.Slot(m_omsiManufacturerExt, 2))(m_omsiManufacturerExt, s, parameters);
                Module1.DeleteSessionParameters(parameters, 1);
                return code;
            }
        }

        /// <summary>
        /// Returns null both when the method is marked unimplemented and when Ext slot 3 fails, so
        /// the result alone does not tell those cases apart.
        /// </summary>
        public override string GetTerminalProductSerialNumber(string sessionId, string connectionId)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return null;
            }

            COmsiString* serialNumber = Module1.ConstructOmsiString((COmsiString*)Module1.@new((uint)sizeof(COmsiString)));
            int code;
            fixed (char* s = sessionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, int>)Module1.Slot(m_omsiManufacturerExt, 3))(m_omsiManufacturerExt, s, c, serialNumber);
            }
            // The text is copied into a managed string before the native string is released.
            string result = code == (int)ErrorCode.OMSI_OK ? new string(Module1.GetClientString(serialNumber)) : null;
            Module1.ReleaseOmsiString(serialNumber, 1);
            return result;
        }

        /// <summary>
        /// Ext slot 4 fills one native model description. On success its name, connection hardware,
        /// function flags and image are copied into phoneModelInfo, and the hardware entries are
        /// appended to ConnectionHardware.
        /// </summary>
        public override MethodInfo GetPhoneModelInformationExt(string sessionId, string actionId, string connectionId, string productType, IPhoneModelInformationExtPublic phoneModelInfo)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            CPhoneModelInformation* model = Module1.ConstructPhoneModelInformation((CPhoneModelInformation*)Module1.@new((uint)sizeof(CPhoneModelInformation)));
            int code;
            fixed (char* s = sessionId, a = actionId, c = connectionId, t = productType)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, char*, char*, void*, int>)Module1.Slot(m_omsiManufacturerExt, 4))(m_omsiManufacturerExt, s, a, c, t, model);
            }
            if (code == (int)ErrorCode.OMSI_OK)
            {
                phoneModelInfo.ModelName = new string(Module1.GetModelInfoName(model));
                OmsiHelper.ReadStringList((CStringList*)Module1.GetModelStringList(model), phoneModelInfo.ConnectionHardware);
                OmsiHelper.CopyFunctionSupport((CFunctionSupport*)Module1.GetModelFunctionSupport(model), phoneModelInfo.SupportedFunctions);
                phoneModelInfo.SetModelImage(OmsiHelper.ReadBinary((CBinary*)Module1.GetModelBinary(model)));
            }
            // Deleted whether or not the call succeeded.
            Module1.DeletePhoneModelInformation(model, 1);
            return new MethodInfo(code);
        }

        public override MethodInfo GetExtendedPhoneInfo(string sessionId, string connectionId, IPhoneInfoExtPublic phoneInfoExtPublic)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // Ext slot 5 outputs a string list and three ints.
            CStringList* texts = OmsiHelper.CreateStringList(null);
            int* numbers = stackalloc int[3];
            int code;
            fixed (char* s = sessionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, int*, int>)Module1.Slot(m_omsiManufacturerExt, 5))(m_omsiManufacturerExt, s, c, texts, numbers);
            }
            if (code == (int)ErrorCode.OMSI_OK)
            {
                Collection<string> values = new Collection<string>();
                OmsiHelper.ReadStringList(texts, values);
                // Relies on the module returning at least five strings in this fixed order. The
                // three ints go to NumberOfNams, EriSupported and PrlSupported in the same way.
                phoneInfoExtPublic.ProductionSerialNumber = values[0];
                phoneInfoExtPublic.AutomaticCustomerWarrantyDateCode = values[1];
                phoneInfoExtPublic.PriVersion = values[2];
                phoneInfoExtPublic.EriVersion = values[3];
                phoneInfoExtPublic.PrlVersion = values[4];
                phoneInfoExtPublic.NumberOfNams = numbers[0];
                phoneInfoExtPublic.EriSupported = numbers[1];
                phoneInfoExtPublic.PrlSupported = numbers[2];
            }
            Module1.DeleteStringList(texts, 1);
            return new MethodInfo(code);
        }

        /// <summary>
        /// The handler keeps the queued file alive until WriteQueuedSettingsFilesToPhoneAsync.
        /// </summary>
        public override MethodInfo QueueSettingsFile(string sessionId, string connectionId, ISettingsFilePublic settingsFile)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // If Ext slot 6 returns OMSI_OK, ownership of the file passes to m_dataHandler's
            // queue. Otherwise the file is released here at once.
            CSettingsFile* file = CreateSettingsFile(settingsFile);
            int code;
            fixed (char* s = sessionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, int>)Module1.Slot(m_omsiManufacturerExt, 6))(m_omsiManufacturerExt, s, c, file);
            }
            if (code == (int)ErrorCode.OMSI_OK)
            {
                Module1.QueueSettingsFile(m_dataHandler, file);
            }
            else
            {
                Module1.ReleaseSettingsFile(file, 1);
            }
            return new MethodInfo(code);
        }

        public override MethodInfo WriteQueuedSettingsFilesToPhoneAsync(string sessionId, string actionId, string connectionId)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            int code;
            fixed (char* s = sessionId, a = actionId, c = connectionId)
            {
                // Ext slot 7 writes the queued files, and its code is returned whatever it is.
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, char*, int>)Module1.Slot(m_omsiManufacturerExt, 7))(m_omsiManufacturerExt, s, a, c);
            }
            // The module lets go of its queue on every write, so the files are freed here too.
            Module1.ClearSettingsFiles(m_dataHandler);
            return new MethodInfo(code);
        }

        public override MethodInfo SaveSettingsToFile(string sessionId, string connectionId, ISettingsFilePublic settingsFile, string settings)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // Ext slot 8; the native file is released after the call whatever the code.
            CSettingsFile* file = CreateSettingsFile(settingsFile);
            int code;
            fixed (char* s = sessionId, c = connectionId, t = settings)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, char*, int>)Module1.Slot(m_omsiManufacturerExt, 8))(m_omsiManufacturerExt, s, c, file, t);
            }
            Module1.ReleaseSettingsFile(file, 1);
            return new MethodInfo(code);
        }

        public override MethodInfo LoadSettingsFromFile(string sessionId, string connectionId, ISettingsFilePublic settingsFile, SettingsData settings)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // Ext slot 9 reads the file into data. settings.Data changes only on OMSI_OK, and both
            // native objects are released either way.
            CSettingsFile* file = CreateSettingsFile(settingsFile);
            COmsiString* data = Module1.ConstructOmsiString((COmsiString*)Module1.@new((uint)sizeof(COmsiString)));
            int code;
            fixed (char* s = sessionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, void*, int>)Module1.Slot(m_omsiManufacturerExt, 9))(m_omsiManufacturerExt, s, c, file, data);
            }
            if (code == (int)ErrorCode.OMSI_OK)
            {
                settings.Data = new string(Module1.GetClientString(data));
            }
            Module1.ReleaseOmsiString(data, 1);
            Module1.ReleaseSettingsFile(file, 1);
            return new MethodInfo(code);
        }

        public override MethodInfo SetFirmwareVersionFilter(string sessionId, int firmwareVersionFilter, int downgradeEnabled)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            fixed (char* s = sessionId)
            {
                // Ext slot 10; its code is wrapped as returned.
                return new MethodInfo(((delegate* unmanaged[Thiscall]<void*, char*, int, int, int>)Module1.Slot(m_omsiManufacturerExt, 10))(m_omsiManufacturerExt, s, firmwareVersionFilter, downgradeEnabled));
            }
        }

        /// <summary>
        /// Compared by the adapter's own data handler, byte by byte: -1, 0 or 1.
        /// </summary>
        public override int CompareVersions(string version1, string version2)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return (int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED;
            }

            // Stays 0, meaning equal, unless CompareVersionStrings writes it.
            int result = 0;
            // The strings go as UTF-8 with an explicit trailing NUL, because the handler takes
            // sbyte pointers. A null version becomes just the terminator, since concatenation
            // treats null as empty.
            fixed (byte* v1 = Encoding.UTF8.GetBytes(version1 + "\0"), v2 = Encoding.UTF8.GetBytes(version2 + "\0"))
            {
                Module1.CompareVersionStrings(m_dataHandler, (sbyte*)v1, (sbyte*)v2, &result);
            }
            return result;
        }

        public override MethodInfo GetPhoneTestDefinitions(string sessionId, string actionId, string connectionId, string modelName, IBinaryPublic testDefinitions)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // The output binary starts from a fresh BinaryPublic. ReadBinaryResult copies it into
            // testDefinitions on success and deletes it in every case.
            CBinary* definitions = OmsiHelper.CreateBinary(new BinaryPublic());
            int code;
            fixed (char* s = sessionId, a = actionId, c = connectionId, m = modelName)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, char*, char*, void*, int>)Module1.Slot(m_omsiManufacturerExt, 11))(m_omsiManufacturerExt, s, a, c, m, definitions);
            }
            return ReadBinaryResult(code, definitions, testDefinitions);
        }

        public override MethodInfo PhoneManualTest(string sessionId, string actionId, string connectionId, IBinaryPublic testSet, IBinaryPublic fullResult)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // testSet is the input and is deleted right after Ext slot 12. The result binary is
            // read and deleted by ReadBinaryResult.
            CBinary* tests = OmsiHelper.CreateBinary(testSet);
            CBinary* result = OmsiHelper.CreateBinary(new BinaryPublic());
            int code;
            fixed (char* s = sessionId, a = actionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, char*, void*, void*, int>)Module1.Slot(m_omsiManufacturerExt, 12))(m_omsiManufacturerExt, s, a, c, tests, result);
            }
            Module1.DeleteBinary(tests, 1);
            return ReadBinaryResult(code, result, fullResult);
        }

        public override void SetModuleWSUrl(Uri moduleWSUrl)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return;
            }

            // A null Uri pins to a null pointer. Base slot 5 returns nothing, so no code reaches
            // the caller.
            fixed (char* u = moduleWSUrl?.ToString())
            {
                ((delegate* unmanaged[Thiscall]<void*, char*, void>)Module1.Slot(m_omsiManufacturer, 5))(m_omsiManufacturer, u);
            }
        }

        /// <summary>
        /// The caller's list becomes the one that connection alerts keep current.
        /// </summary>
        public override MethodInfo GetAllConnections(string actionId, IDeviceConnectionListPublic connectionList)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // Base slot 6 fills a native connection list.
            CDeviceConnectionList* connections = Module1.ConstructDeviceConnectionList((CDeviceConnectionList*)Module1.@new((uint)sizeof(CDeviceConnectionList)));
            int code;
            fixed (char* a = actionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, void*, int>)Module1.Slot(m_omsiManufacturer, 6))(m_omsiManufacturer, a, connections);
            }
            if (code == (int)ErrorCode.OMSI_OK)
            {
                // Connections are appended to the caller's list, which then replaces
                // m_deviceConnections. On failure the earlier list is kept.
                for (uint i = 0; i < Module1.GetDeviceConnectionCount(connections); i++)
                {
                    connectionList.Add(Module1.GetDeviceConnectionAt(connections, i));
                }
                m_deviceConnections = connectionList;
            }
            Module1.DeleteDeviceConnectionList(connections, 1);
            return new MethodInfo(code);
        }

        public override MethodInfo GetPhoneInfo(string actionId, string connectionId, bool includeUpdateInformation, IPhoneInfoPublic phoneInfoPublic, IUpdateInformationPublic updateInformationPublic)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            CPhoneInformation* phoneInfo = Module1.ConstructPhoneInformation((CPhoneInformation*)Module1.@new((uint)sizeof(CPhoneInformation)));
            // Update information is allocated only when requested. Otherwise null goes to base
            // slot 7, and nothing is read or deleted for it.
            CUpdateInformation* updateInfo = includeUpdateInformation ? CreateUpdateInformation() : null;
            int code;
            fixed (char* a = actionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, int, void*, void*, int>)Module1.Slot(m_omsiManufacturer, 7))(m_omsiManufacturer, a, c, includeUpdateInformation ? 1 : 0, phoneInfo, updateInfo);
            }
            if (code == (int)ErrorCode.OMSI_OK)
            {
                phoneInfoPublic.SetPhoneIdentification(Module1.GetPhoneIdentifier(phoneInfo));
                phoneInfoPublic.SetFirmwareVersion(Module1.GetFirmwareVersion(phoneInfo));
                // Partial backup options are appended one at a time; the other fields are set from
                // the same native object.
                CPartialBackupOptionList* options = (CPartialBackupOptionList*)Module1.GetPartialBackupOptions(phoneInfo);
                for (uint i = 0; i < Module1.GetOptionListCount(options); i++)
                {
                    phoneInfoPublic.AddPartialBackupOption(Module1.GetOptionListItem(options, i));
                }
                phoneInfoPublic.AddFunctionSupport(Module1.GetFunctionSupport(phoneInfo));
                phoneInfoPublic.HardwareId = new string(Module1.GetHardwareId(phoneInfo));
                phoneInfoPublic.ModelName = new string(Module1.GetModelName(phoneInfo));
                phoneInfoPublic.SerialNumber = new string(Module1.GetSerialNumber(phoneInfo));
                phoneInfoPublic.SetModelImage(OmsiHelper.ReadBinary((CBinary*)Module1.GetBinary(phoneInfo)));
                if (includeUpdateInformation)
                {
                    ReadUpdateInformation(updateInfo, updateInformationPublic);
                }
            }
            Module1.DeletePhoneInformation(phoneInfo, 1);
            if (updateInfo != null)
            {
                Module1.DeleteUpdateInformation(updateInfo, 1);
            }
            return new MethodInfo(code);
        }

        public override MethodInfo GetAllPhoneModels(string actionId, IPhoneModelInformationListPublic phoneModelInformationList)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            CPhoneModelInformationList* models = Module1.ConstructPhoneModelInformationList((CPhoneModelInformationList*)Module1.@new((uint)sizeof(CPhoneModelInformationList)));
            int code;
            fixed (char* a = actionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, void*, int>)Module1.Slot(m_omsiManufacturer, 8))(m_omsiManufacturer, a, models);
            }
            if (code == (int)ErrorCode.OMSI_OK)
            {
                // Each native model is copied into a new PhoneModelInformationPublic and appended.
                // The models are not deleted one by one; only the whole list is deleted, after the
                // loop.
                for (uint i = 0; i < Module1.GetPhoneModelCount(models); i++)
                {
                    CPhoneModelInformation* model = (CPhoneModelInformation*)Module1.GetPhoneModelAt(models, i);
                    PhoneModelInformationPublic modelPublic = new PhoneModelInformationPublic();
                    modelPublic.ModelName = new string(Module1.GetModelInfoName(model));
                    OmsiHelper.ReadStringList((CStringList*)Module1.GetModelStringList(model), modelPublic.ConnectionHardware);
                    OmsiHelper.CopyFunctionSupport((CFunctionSupport*)Module1.GetModelFunctionSupport(model), modelPublic.SupportedFunctions);
                    modelPublic.SetModelImage(OmsiHelper.ReadBinary((CBinary*)Module1.GetModelBinary(model)));
                    phoneModelInformationList.Add(modelPublic);
                }
            }
            Module1.DeletePhoneModelInformationList(models, 1);
            return new MethodInfo(code);
        }

        public override MethodInfo GetUsageInfo(string actionId, string connectionId, IPhoneIdentifierPublic phoneId, UsageInfo usageInfo)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // A null phoneId yields a null identifier, which is passed as is to base slot 9 and
            // skipped by DeletePhoneIdentifier.
            CPhoneIdentifier* identifier = OmsiHelper.CreatePhoneIdentifier(phoneId);
            // Both outputs start at 0 and reach usageInfo only on OMSI_OK.
            int talkTime = 0;
            int operationTime = 0;
            int code;
            fixed (char* a = actionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, int*, int*, int>)Module1.Slot(m_omsiManufacturer, 9))(m_omsiManufacturer, a, c, identifier, &talkTime, &operationTime);
            }
            if (code == (int)ErrorCode.OMSI_OK)
            {
                usageInfo.SetUsageInfo(talkTime, operationTime);
            }
            DeletePhoneIdentifier(identifier);
            return new MethodInfo(code);
        }

        public override MethodInfo GetRecoveryUpdateInformation(string actionId, string connectionId, string modelName, IUpdateInformationPublic updateInfo)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // Base slot 10 fills freshly constructed update information, which is read on success
            // and deleted afterwards in every case.
            CUpdateInformation* information = CreateUpdateInformation();
            int code;
            fixed (char* a = actionId, c = connectionId, m = modelName)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, char*, void*, int>)Module1.Slot(m_omsiManufacturer, 10))(m_omsiManufacturer, a, c, m, information);
            }
            if (code == (int)ErrorCode.OMSI_OK)
            {
                ReadUpdateInformation(information, updateInfo);
            }
            Module1.DeleteUpdateInformation(information, 1);
            return new MethodInfo(code);
        }

        public override MethodInfo PhoneSelfTest(string actionId, string connectionId, SelfTestResult selfTestResult)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // Base slot 11 fills an int result and a binary. On success the bytes go into a new
            // BinaryPublic, which is handed to SetResult together with the int.
            CBinary* fullResult = OmsiHelper.CreateBinary(new BinaryPublic());
            int testResult = 0;
            int code;
            fixed (char* a = actionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, int*, void*, int>)Module1.Slot(m_omsiManufacturer, 11))(m_omsiManufacturer, a, c, &testResult, fullResult);
            }
            if (code == (int)ErrorCode.OMSI_OK)
            {
                BinaryPublic result = new BinaryPublic();
                OmsiHelper.CopyBytes(OmsiHelper.ReadBinary(fullResult), result.Buffer);
                selfTestResult.SetResult(testResult, result);
            }
            Module1.DeleteBinary(fullResult, 1);
            return new MethodInfo(code);
        }

        public override MethodInfo BackupUserData(string actionId, string connectionId, IPhoneIdentifierPublic phoneId, bool fullBackup, Collection<string> partialBackupOptions, Collection<string> failedSettings, BackupInfo backupId)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            // Four native objects are built: the identifier, an option list from
            // partialBackupOptions (empty when null), an empty list for failures, and a string for
            // the backup id.
            CPhoneIdentifier* identifier = OmsiHelper.CreatePhoneIdentifier(phoneId);
            CStringList* options = OmsiHelper.CreateStringList(partialBackupOptions);
            CStringList* failed = OmsiHelper.CreateStringList(null);
            COmsiString* id = Module1.ConstructOmsiString((COmsiString*)Module1.@new((uint)sizeof(COmsiString)));
            int code;
            fixed (char* a = actionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, int, void*, void*, void*, int>)Module1.Slot(m_omsiManufacturer, 12))(m_omsiManufacturer, a, c, identifier, fullBackup ? 1 : 0, options, failed, id);
            }
            // Failed settings are read before the code is checked, so entries the module reports
            // come through even on failure. The id is taken only on OMSI_OK.
            OmsiHelper.ReadStringList(failed, failedSettings);
            if (code == (int)ErrorCode.OMSI_OK)
            {
                backupId.Id = new string(Module1.GetClientString(id));
            }
            // Everything created above is released in reverse order.
            Module1.ReleaseOmsiString(id, 1);
            Module1.DeleteStringList(failed, 1);
            Module1.DeleteStringList(options, 1);
            DeletePhoneIdentifier(identifier);
            return new MethodInfo(code);
        }

        public override MethodInfo RestoreUserData(string actionId, string connectionId, IPhoneIdentifierPublic phoneId, string backupId, int keepBackup, Collection<string> failedSettings)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            CPhoneIdentifier* identifier = OmsiHelper.CreatePhoneIdentifier(phoneId);
            CStringList* failed = OmsiHelper.CreateStringList(null);
            int code;
            fixed (char* a = actionId, c = connectionId, b = backupId)
            {
                // Base slot 13; keepBackup passes through as the caller's int.
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, char*, int, void*, int>)Module1.Slot(m_omsiManufacturer, 13))(m_omsiManufacturer, a, c, identifier, b, keepBackup, failed);
            }
            // As in BackupUserData, failures are copied whatever the code.
            OmsiHelper.ReadStringList(failed, failedSettings);
            Module1.DeleteStringList(failed, 1);
            DeletePhoneIdentifier(identifier);
            return new MethodInfo(code);
        }

        public override MethodInfo UpdatePhone(string actionId, string connectionId, IPhoneIdentifierPublic phoneId, bool ignorePhone, string modelName, int updateFirmware, bool refurbish, string firmwareVersionId, string backupId)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            CPhoneIdentifier* identifier = OmsiHelper.CreatePhoneIdentifier(phoneId);
            int code;
            fixed (char* a = actionId, c = connectionId, m = modelName, f = firmwareVersionId, b = backupId)
            {
                // Base slot 14. ignorePhone and refurbish become 1 or 0, and updateFirmware passes
                // through.
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, int, char*, int, int, char*, char*, int>)Module1.Slot(m_omsiManufacturer, 14))(m_omsiManufacturer, a, c, identifier, ignorePhone ? 1 : 0, m, updateFirmware, refurbish ? 1 : 0, f, b);
            }
            DeletePhoneIdentifier(identifier);
            return new MethodInfo(code);
        }

        public override MethodInfo GetSupportedSettings(string actionId, string connectionId, IPhoneIdentifierPublic phoneId, bool includeDefaultSettings, IBinaryPublic settingsDefinition, IBinaryPublic defaultSettings)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            CPhoneIdentifier* identifier = OmsiHelper.CreatePhoneIdentifier(phoneId);
            // definition starts from a fresh BinaryPublic, while defaults is built from the
            // caller's defaultSettings. A null defaultSettings therefore gives base slot 15 a null
            // pointer.
            CBinary* definition = OmsiHelper.CreateBinary(new BinaryPublic());
            CBinary* defaults = OmsiHelper.CreateBinary(defaultSettings);
            int code;
            fixed (char* a = actionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, int, void*, void*, int>)Module1.Slot(m_omsiManufacturer, 15))(m_omsiManufacturer, a, c, identifier, includeDefaultSettings ? 1 : 0, definition, defaults);
            }
            // Both binaries go through ReadBinaryResult with the same code, and it deletes each
            // one. Only the definition's MethodInfo is returned.
            if (defaults != null)
            {
                ReadBinaryResult(code, defaults, defaultSettings);
            }
            DeletePhoneIdentifier(identifier);
            return ReadBinaryResult(code, definition, settingsDefinition);
        }

        public override MethodInfo GetSettings(string actionId, string connectionId, IPhoneIdentifierPublic phoneId, Collection<string> settingsCategories, IBinaryPublic settingsValues)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            CPhoneIdentifier* identifier = OmsiHelper.CreatePhoneIdentifier(phoneId);
            // The categories are copied into a native list, and null gives an empty one. Base slot
            // 16 fills the values binary.
            CStringList* categories = OmsiHelper.CreateStringList(settingsCategories);
            CBinary* values = OmsiHelper.CreateBinary(new BinaryPublic());
            int code;
            fixed (char* a = actionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, void*, void*, int>)Module1.Slot(m_omsiManufacturer, 16))(m_omsiManufacturer, a, c, identifier, categories, values);
            }
            Module1.DeleteStringList(categories, 1);
            DeletePhoneIdentifier(identifier);
            return ReadBinaryResult(code, values, settingsValues);
        }

        public override MethodInfo SetSettings(string actionId, string connectionId, IPhoneIdentifierPublic phoneId, IBinaryPublic settings)
        {
            if (IsMethodNotImplemented(new StackTrace()))
            {
                return new MethodInfo((int)ErrorCode.OMSI_METHOD_NOT_IMPLEMENTED);
            }

            CPhoneIdentifier* identifier = OmsiHelper.CreatePhoneIdentifier(phoneId);
            // Base slot 17 takes the caller's settings bytes. The native binary and the identifier
            // are freed after the call.
            CBinary* values = OmsiHelper.CreateBinary(settings);
            int code;
            fixed (char* a = actionId, c = connectionId)
            {
                code = ((delegate* unmanaged[Thiscall]<void*, char*, char*, void*, void*, int>)Module1.Slot(m_omsiManufacturer, 17))(m_omsiManufacturer, a, c, identifier, values);
            }
            Module1.DeleteBinary(values, 1);
            DeletePhoneIdentifier(identifier);
            return new MethodInfo(code);
        }

        private static CUpdateInformation* CreateUpdateInformation()
        {
            return Module1.ConstructUpdateInformation((CUpdateInformation*)Module1.@new((uint)sizeof(CUpdateInformation)));
        }

        /// <summary>
        /// Firmware versions are appended to the public object. The default id, the recommendation
        /// value and the support flag (nonzero means true) overwrite its fields.
        /// </summary>
        private static void ReadUpdateInformation(CUpdateInformation* information, IUpdateInformationPublic updateInformationPublic)
        {
            CFirmwareVersionList* versions = (CFirmwareVersionList*)Module1.GetUpdateFirmwareList(information);
            for (uint i = 0; i < Module1.GetFirmwareVersionCount(versions); i++)
            {
                updateInformationPublic.AddFirmwareVersion(Module1.GetFirmwareVersionAt(versions, i));
            }
            updateInformationPublic.DefaultFirmwareVersionId = new string(Module1.GetFirmwareId(information));
            updateInformationPublic.FirmwareUpdateRecommended = (int)Module1.GetUpdateRecommended(information);
            updateInformationPublic.HighLevelUpdateSupported = Module1.GetUpdateSupported(information) != 0;
        }

        /// <summary>
        /// On success the native bytes replace the target's; the native binary is deleted either way.
        /// </summary>
        private static MethodInfo ReadBinaryResult(int code, CBinary* binary, IBinaryPublic target)
        {
            if (code == (int)ErrorCode.OMSI_OK)
            {
                // ReadBinary builds an intermediate collection, which CopyBytes then puts into the
                // target's buffer, replacing what was there.
                OmsiHelper.CopyBytes(OmsiHelper.ReadBinary(binary), target.Buffer);
            }
            Module1.DeleteBinary(binary, 1);
            return new MethodInfo(code);
        }

        private static CSettingsFile* CreateSettingsFile(ISettingsFilePublic settingsFile)
        {
            // Type and path are pinned only while the native file is constructed; settingsFile
            // must not be null.
            fixed (char* t = settingsFile.SettingsType, p = settingsFile.SettingsFilePathName)
            {
                return Module1.ConstructSettingsFile((CSettingsFile*)Module1.@new((uint)sizeof(CSettingsFile)), t, p);
            }
        }

        /// <summary>
        /// Pairs with OmsiHelper.CreatePhoneIdentifier, which returns null for a null public
        /// identifier.
        /// </summary>
        private static void DeletePhoneIdentifier(CPhoneIdentifier* identifier)
        {
            if (identifier != null)
            {
                Module1.DeletePhoneIdentifier(identifier, 1);
            }
        }

        /// <summary>
        /// The adapter's own native helper: the settings-file queue and the version comparison.
        /// </summary>
        private CManufacturerDataHandler* m_dataHandler;

        /// <summary>
        /// Holds the handle of the loaded module.
        /// </summary>
        private CDLLInterfaceFactory* m_dllInterfaceFactory;
    }
}
