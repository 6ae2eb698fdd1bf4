internal partial class Module1 {
	internal static unsafe std.random_access_iterator_tag* CopyRandomAccessTag(
		std.random_access_iterator_tag* tag,
		CPhoneModelInformation*** first,
		CPhoneModelInformation*** last)
	{
		return tag;
	}

	internal static unsafe std._Scalar_ptr_iterator_tag MakeScalarPtrTag(
		CPhoneModelInformation*** first,
		CPhoneModelInformation*** last)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal static unsafe CPhoneModelInformation** CopyRangeForward(
		CPhoneModelInformation** _First,
		CPhoneModelInformation** _Last,
		CPhoneModelInformation** _Dest,
		std.random_access_iterator_tag iteratorCategory,
		std._Scalar_ptr_iterator_tag pointerCategory,
		std._Range_checked_iterator_tag rangeChecked)
	{
		// The element count is the byte distance shifted right by 2, because each element is a
		// 4-byte pointer. For example, with _First at 0x1000 and _Last at 0x100C, the count is 3.
		int count = (int)(((byte*)_Last - (byte*)_First) >> 2);
		// The destination end is computed before copying, so callers get one past the last written
		// slot. Copying 3 elements to 0x2000 returns 0x200C.
		CPhoneModelInformation** end = (CPhoneModelInformation**)((byte*)_Dest + count * 4);
		// An empty range skips memmove_s, so no call is made with a zero size. memmove_s tolerates
		// overlap, so the source and destination may share a buffer.
		if (count > 0)
			memmove_s((void*)_Dest, (uint)(4 * count), (void*)_First, (uint)(4 * count));
		return end;
	}

	internal static unsafe void FillElements(
		CPhoneModelInformation** _First,
		uint _Count,
		CPhoneModelInformation** _Val,
		std.PhoneModelInformationAllocator* allocator,
		std._Scalar_ptr_iterator_tag pointerCategory,
		std._Range_checked_iterator_tag rangeChecked)
	{
		// Delegates to FillPhoneModels. The allocator and the tag arguments only select this
		// overload and are not read.
		FillPhoneModels(_First, _Count, _Val);
	}

	/// <summary>
	/// The elements are plain pointers, so no per-element teardown happens here. The range and the
	/// allocator are ignored.
	/// </summary>
	internal static unsafe void DeallocateRange(
		CPhoneModelInformation** _First,
		CPhoneModelInformation** _Last,
		std.PhoneModelInformationAllocator* _Al,
		std._Scalar_ptr_iterator_tag pointerCategory)
	{
	}

	internal static unsafe void FillBetween(
		CPhoneModelInformation** _First,
		CPhoneModelInformation** _Last,
		CPhoneModelInformation** _Val)
	{
		// The loop stops only on exact equality, so the byte distance between _First and _Last
		// must be a multiple of 4.
		while ((byte*)_First != (byte*)_Last)
		{
			*(int*)_First = *(int*)_Val;
			_First = (CPhoneModelInformation**)((byte*)_First + 4);
		}
	}

	internal static unsafe std._Undefined_move_tag UndefinedMoveTagFor(CPhoneModelInformation*** iterator)
	{
		return default(std._Undefined_move_tag);
	}

	internal static unsafe CPhoneModelInformation** DereferenceIterator(
		CPhoneModelInformation*** _It,
		std._Unchanged_checked_iterator_base_type_tag baseTypeTag)
	{
		// Strips the extra indirection by returning the pointer the iterator slot holds. The tag
		// argument only picks this overload.
		return *_It;
	}

	internal static unsafe CPhoneModelInformation** MoveUninitializedRange(
		CPhoneModelInformation** _First,
		CPhoneModelInformation** _Last,
		CPhoneModelInformation** _Dest,
		std.PhoneModelInformationAllocator* _Al,
		std._Undefined_move_tag moveCategory,
		std._Range_checked_iterator_tag rangeChecked)
	{
		// Forwards to UninitializedCopyPhoneModels. The move tag does not change the copy
		// strategy.
		return UninitializedCopyPhoneModels(_First, _Last, _Dest, _Al);
	}

	internal static unsafe CPhoneModelInformation** MoveRangeBackward(
		CPhoneModelInformation** _First,
		CPhoneModelInformation** _Last,
		CPhoneModelInformation** _Dest,
		std.random_access_iterator_tag iteratorCategory,
		std._Scalar_ptr_iterator_tag pointerCategory,
		std._Range_checked_iterator_tag rangeChecked)
	{
		// This routine works backward from _Dest: _Dest marks one past the end of the target, not
		// its start.
		int count = (int)(((byte*)_Last - (byte*)_First) >> 2);
		// The start of the target is _Dest minus the byte size. With 2 elements and _Dest at
		// 0x2010, the copy lands at 0x2008, and that address is returned.
		CPhoneModelInformation** start = (CPhoneModelInformation**)((byte*)_Dest - count * 4);
		if (count > 0)
			memmove_s((void*)start, (uint)(4 * count), (void*)_First, (uint)(4 * count));
		return start;
	}

	internal static unsafe std.random_access_iterator_tag* PassRandomAccessTag(
		std.random_access_iterator_tag* tag,
		CPhoneModelInformation*** iterator)
	{
		// Returns the caller's tag pointer unchanged. The iterator argument is not read.
		return tag;
	}

	internal static unsafe void FillCount(
		CPhoneModelInformation** _First,
		uint _Count,
		CPhoneModelInformation** _Val,
		std._Range_checked_iterator_tag rangeChecked)
	{
		// Writes exactly _Count slots. A count of 0 writes nothing and leaves _First untouched.
		while (_Count > 0)
		{
			*(int*)_First = *(int*)_Val;
			--_Count;
			_First = (CPhoneModelInformation**)((byte*)_First + 4);
		}
	}

	internal static unsafe CPhoneModelInformation** CopyRangeUnsigned(
		CPhoneModelInformation** _First,
		CPhoneModelInformation** _Last,
		CPhoneModelInformation** _Dest,
		std.PhoneModelInformationAllocator* allocator,
		std._Scalar_ptr_iterator_tag pointerCategory,
		std._Range_checked_iterator_tag rangeChecked)
	{
		// This is the same count as in CopyRangeForward, held as unsigned. A reversed range (_Last
		// before _First) would turn the negative count into a huge value.
		uint count = (uint)(int)(((byte*)_Last - (byte*)_First) >> 2);
		CPhoneModelInformation** end = (CPhoneModelInformation**)((byte*)_Dest + (int)(count * 4u));
		if (count > 0u)
			memmove_s((void*)_Dest, count * 4u, (void*)_First, count * 4u);
		return end;
	}

	/// <summary>
	/// The report's first string field starts at byte 4. Strings in this object are 28 bytes wide,
	/// so the next string starts at 36.
	/// </summary>
	internal static unsafe char* GetReportTitle(CPhoneUpdateReport* report)
	{
		return GetStringData((std.wstring*)((byte*)report + 4));
	}

	internal static unsafe IPhoneIdentifier* GetPhoneIdentifier(CPhoneUpdateReport* report)
	{
		// The identifier pointer sits at byte 32, right after the 28-byte string at 4. The stored
		// pointer is returned without any reference handling.
		return *(IPhoneIdentifier**)((byte*)report + 32);
	}

	internal static unsafe char* GetReportSummary(CPhoneUpdateReport* report)
	{
		// The second string occupies bytes 36 to 63, between the identifier pointer at 32 and the
		// date-time pointer at 64.
		return GetStringData((std.wstring*)((byte*)report + 36));
	}

	internal static unsafe IDateTime* GetDateTime(CPhoneUpdateReport* report)
	{
		return *(IDateTime**)((byte*)report + 64);
	}

	internal static unsafe char* GetReportNotes(CPhoneUpdateReport* report)
	{
		// The third string occupies bytes 68 to 95, which leaves the numeric fields to start at
		// 96.
		return GetStringData((std.wstring*)((byte*)report + 68));
	}

	internal static unsafe uint GetWarranty(CPhoneUpdateReport* report)
	{
		// The field is stored as a signed int and reinterpreted as unsigned, so all 32 bits come
		// back unchanged.
		return (uint)(*(int*)((byte*)report + 96));
	}

	internal static unsafe uint GetSelfTestResult(CPhoneUpdateReport* report)
	{
		return (uint)(*(int*)((byte*)report + 100));
	}

	internal static unsafe IBinary* GetFullSelfTestResult(CPhoneUpdateReport* report)
	{
		// Returns the stored pointer at byte 104 as is. A null slot yields null.
		return *(IBinary**)((byte*)report + 104);
	}

	internal static unsafe int GetRefurbish(CPhoneUpdateReport* report)
	{
		return *(int*)((byte*)report + 108);
	}

	internal static unsafe int GetBackup(CPhoneUpdateReport* report)
	{
		return *(int*)((byte*)report + 112);
	}

	internal static unsafe int GetUpdateOK(CPhoneUpdateReport* report)
	{
		return *(int*)((byte*)report + 116);
	}

	internal static unsafe int GetRestoreOK(CPhoneUpdateReport* report)
	{
		return *(int*)((byte*)report + 120);
	}

	internal static unsafe IFirmwareVersion* GetOldFirmwareVersion(CPhoneUpdateReport* report)
	{
		// The old and new firmware version pointers are adjacent, at bytes 124 and 128.
		return *(IFirmwareVersion**)((byte*)report + 124);
	}

	internal static unsafe IFirmwareVersion* GetNewFirmwareVersion(CPhoneUpdateReport* report)
	{
		return *(IFirmwareVersion**)((byte*)report + 128);
	}

	/// <summary>
	/// Each setter below writes the raw value into its slot. A pointer already stored there is
	/// overwritten without being released, so the caller keeps track of ownership.
	/// </summary>
	internal static unsafe void SetPhoneIdentifier(
		CPhoneUpdateReport* report,
		IPhoneIdentifier* pPhoneIdentifier)
	{
		*(IPhoneIdentifier**)((byte*)report + 32) = pPhoneIdentifier;
	}

	internal static unsafe void SetDateTime(
		CPhoneUpdateReport* report,
		IDateTime* pDateTime)
	{
		*(IDateTime**)((byte*)report + 64) = pDateTime;
	}

	/// <summary>
	/// The unsigned warranty value is stored bit for bit in a signed int slot, which GetWarranty
	/// reverses.
	/// </summary>
	internal static unsafe void SetWarranty(
		CPhoneUpdateReport* report,
		uint warranty)
	{
		*(int*)((byte*)report + 96) = (int)warranty;
	}

	internal static unsafe void SetSelfTestResult(
		CPhoneUpdateReport* report,
		uint selfTestResult)
	{
		*(int*)((byte*)report + 100) = (int)selfTestResult;
	}

	internal static unsafe void SetFullSelfTestResult(
		CPhoneUpdateReport* report,
		IBinary* fullSelfTestResult)
	{
		*(IBinary**)((byte*)report + 104) = fullSelfTestResult;
	}

	internal static unsafe void SetRefurbish(
		CPhoneUpdateReport* report,
		int refurbish)
	{
		*(int*)((byte*)report + 108) = refurbish;
	}

	internal static unsafe void SetBackup(CPhoneUpdateReport* report, int backup)
	{
		*(int*)((byte*)report + 112) = backup;
	}

	internal static unsafe void SetUpdateOK(CPhoneUpdateReport* report, int updateOK)
	{
		*(int*)((byte*)report + 116) = updateOK;
	}

	internal static unsafe void SetRestoreOK(CPhoneUpdateReport* report, int restoreOK)
	{
		*(int*)((byte*)report + 120) = restoreOK;
	}

	internal static unsafe void SetOldFirmwareVersion(
		CPhoneUpdateReport* report,
		IFirmwareVersion* oldFirmwareVersion)
	{
		*(IFirmwareVersion**)((byte*)report + 124) = oldFirmwareVersion;
	}

	internal static unsafe void SetNewFirmwareVersion(
		CPhoneUpdateReport* report,
		IFirmwareVersion* newFirmwareVersion)
	{
		*(IFirmwareVersion**)((byte*)report + 128) = newFirmwareVersion;
	}

	internal static unsafe uint GetProgressPercent(CProgress* progress)
	{
		// Progress fields: the percentage at 4, a 28-byte message string at 8, then the step at 36
		// and the total at 40.
		return (uint)(*(int*)((byte*)progress + 4));
	}

	internal static unsafe char* GetProgressMessage(CProgress* progress)
	{
		return GetStringData((std.wstring*)((byte*)progress + 8));
	}

	internal static unsafe int GetProgressStep(CProgress* progress)
	{
		return *(int*)((byte*)progress + 36);
	}

	internal static unsafe int GetProgressTotal(CProgress* progress)
	{
		// The total is read raw. Deriving a ratio from step and total is left to callers, which
		// must handle a total of 0.
		return *(int*)((byte*)progress + 40);
	}

	internal static unsafe char* GetProxyAddress(CProxySettings* settings)
	{
		// The proxy strings are five consecutive 28-byte fields at 4, 32, 60, 88 and 116. Together
		// they end the object at byte 144.
		return GetStringData((std.wstring*)((byte*)settings + 4));
	}

	internal static unsafe char* GetProxyPort(CProxySettings* settings)
	{
		return GetStringData((std.wstring*)((byte*)settings + 32));
	}

	internal static unsafe char* GetProxyUserName(CProxySettings* settings)
	{
		return GetStringData((std.wstring*)((byte*)settings + 60));
	}

	internal static unsafe char* GetProxyPassword(CProxySettings* settings)
	{
		return GetStringData((std.wstring*)((byte*)settings + 88));
	}

	internal static unsafe char* GetProxyAutoConfigScript(CProxySettings* settings)
	{
		return GetStringData((std.wstring*)((byte*)settings + 116));
	}

	/// <summary>
	/// Copies all five strings field by field through AssignString, so each destination string gets
	/// its own copy instead of sharing source storage. Returns the destination pointer so calls can
	/// be chained.
	/// </summary>
	internal static unsafe CProxySettings* CopyProxySettings(
		CProxySettings* settings,
		CProxySettings* pSrcProxySettings)
	{
		AssignString((std.wstring*)((byte*)settings + 4), (std.wstring*)((byte*)pSrcProxySettings + 4));
		AssignString((std.wstring*)((byte*)settings + 32), (std.wstring*)((byte*)pSrcProxySettings + 32));
		AssignString((std.wstring*)((byte*)settings + 60), (std.wstring*)((byte*)pSrcProxySettings + 60));
		AssignString((std.wstring*)((byte*)settings + 88), (std.wstring*)((byte*)pSrcProxySettings + 88));
		AssignString((std.wstring*)((byte*)settings + 116), (std.wstring*)((byte*)pSrcProxySettings + 116));
		return settings;
	}

	internal static unsafe char* GetSessionLanguage(CSessionParameters* parameters)
	{
		// Session parameters: language at 4, country at 32, the offline flag at 60, an embedded
		// proxy-settings object at 64, then more strings at 208 and 236.
		return GetStringData((std.wstring*)((byte*)parameters + 4));
	}

	internal static unsafe char* GetSessionCountry(CSessionParameters* parameters)
	{
		return GetStringData((std.wstring*)((byte*)parameters + 32));
	}

	internal static unsafe int GetSessionOfflineMode(CSessionParameters* parameters)
	{
		return *(int*)((byte*)parameters + 60);
	}

	internal static unsafe IProxySettings* GetSessionProxySettings(
		CSessionParameters* parameters)
	{
		// Returns the address of the embedded proxy object rather than reading a pointer. Its 144
		// bytes span 64 to 207, which is why the next string starts at 208.
		return (IProxySettings*)((byte*)parameters + 64);
	}

	internal static unsafe char* GetSessionClientWsUrl(CSessionParameters* parameters)
	{
		return GetStringData((std.wstring*)((byte*)parameters + 208));
	}

	internal static unsafe char* GetSessionUserName(CSessionParameters* parameters)
	{
		return GetStringData((std.wstring*)((byte*)parameters + 236));
	}

	/// <summary>
	/// Mirrors the field layout: two strings, the raw offline flag, a nested CopyProxySettings for
	/// the embedded block at 64, then the last two strings. Any new field must be added here as
	/// well, or it will not be copied.
	/// </summary>
	internal static unsafe CSessionParameters* CopySessionParameters(
		CSessionParameters* parameters,
		CSessionParameters* srcParameters)
	{
		AssignString((std.wstring*)((byte*)parameters + 4), (std.wstring*)((byte*)srcParameters + 4));
		AssignString((std.wstring*)((byte*)parameters + 32), (std.wstring*)((byte*)srcParameters + 32));
		*(int*)((byte*)parameters + 60) = *(int*)((byte*)srcParameters + 60);
		// The nested copy works in place inside the destination object, so no new proxy object is
		// allocated.
		CopyProxySettings((CProxySettings*)((byte*)parameters + 64), (CProxySettings*)((byte*)srcParameters + 64));
		AssignString((std.wstring*)((byte*)parameters + 208), (std.wstring*)((byte*)srcParameters + 208));
		AssignString((std.wstring*)((byte*)parameters + 236), (std.wstring*)((byte*)srcParameters + 236));
		return parameters;
	}

	internal static unsafe void* ReleaseOmsiString(COmsiString* omsiString, uint flags)
	{
		// The string's contents are always torn down first. Only then does bit 0 of flags decide
		// whether the object's own memory is freed as well.
		DestroyOmsiString(omsiString);
		// When bit 0 is clear, the object is only destroyed, which suits objects whose storage
		// belongs to someone else.
		if ((flags & 1u) != 0u)
		{
			delete((void*)omsiString);
		}
		// Returns the same pointer even after delete, so the result must not be dereferenced when
		// bit 0 was set.
		return omsiString;
	}

	internal static unsafe uint GetStringListCount(CStringList* list)
	{
		// The list embeds its vector at byte 4, and the count comes from that vector's first and
		// last pointers.
		return GetElementCount((std.OmsiStringVector*)((byte*)list + 4));
	}

	internal static unsafe std.OmsiStringIterator* BeginIterator(std.OmsiStringVector* vector, std.OmsiStringIterator* iterator)
	{
		// The vector holds its first-element pointer at 12, last at 16 and end of storage at 20.
		// begin binds an iterator to the pointer at 12.
		MakeIteratorAt(iterator, *(COmsiString***)((byte*)vector + 12), (std._Container_base_aux*)vector);
		return iterator;
	}

	internal static unsafe std.OmsiStringConstIterator* BeginIterator(std.OmsiStringVector* vector, std.OmsiStringConstIterator* iterator)
	{
		InitIteratorAt(iterator, *(COmsiString***)((byte*)vector + 12), (std._Container_base_aux*)vector);
		return iterator;
	}

	internal static unsafe std.OmsiStringIterator* EndIterator(std.OmsiStringVector* vector, std.OmsiStringIterator* iterator)
	{
		// end is built from the pointer at 16, one past the last element. InitIteratorAt accepts
		// it because the upper bound check is inclusive.
		MakeIteratorAt(iterator, *(COmsiString***)((byte*)vector + 16), (std._Container_base_aux*)vector);
		return iterator;
	}

	internal static unsafe std.OmsiStringConstIterator* EndIterator(std.OmsiStringVector* vector, std.OmsiStringConstIterator* iterator)
	{
		InitIteratorAt(iterator, *(COmsiString***)((byte*)vector + 16), (std._Container_base_aux*)vector);
		return iterator;
	}

	internal static unsafe uint GetElementCount(std.OmsiStringVector* vector)
	{
		// Used size is (last - first) >> 2. For example, first 0x3000 and last 0x3010 give 4
		// elements. An empty vector with both pointers at 0 gives 0.
		return (uint)((*(int*)((byte*)vector + 16) - *(int*)((byte*)vector + 12)) >> 2);
	}

	internal static unsafe COmsiString** GetIteratorPtr(std.OmsiStringIterator* iterator)
	{
		// A mutable iterator shares the const iterator's layout, so it reuses the checked
		// dereference.
		return DereferenceStringIterator((std.OmsiStringConstIterator*)iterator);
	}

	internal static unsafe std.OmsiStringIterator* AdvanceIterator(std.OmsiStringIterator* iterator)
	{
		IncrementIterator((std.OmsiStringConstIterator*)iterator);
		return iterator;
	}

	internal static unsafe COmsiString** DereferenceStringIterator(
		std.OmsiStringConstIterator* iterator)
	{
		// An iterator that fails the validity check triggers _invalid_parameter_noinfo before its
		// pointer is used.
		if (!IteratorIsValid((std._Iterator_base_aux*)iterator))
		{
			_invalid_parameter_noinfo();
		}
		// The current pointer at 4 must be below the container's last pointer at 16. This rejects
		// dereferencing an end iterator.
		if ((uint)(*(int*)((byte*)iterator + 4)) >= (uint)(*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		return *(COmsiString***)((byte*)iterator + 4);
	}

	internal static unsafe std.OmsiStringConstIterator* IncrementIterator(std.OmsiStringConstIterator* iterator)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)iterator))
		{
			_invalid_parameter_noinfo();
		}
		// The same bound blocks stepping past end: an iterator already at last cannot be
		// incremented.
		if ((uint)(*(int*)((byte*)iterator + 4)) >= (uint)(*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 16)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((byte*)iterator + 4) += 4;
		return iterator;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsNotEqual(
		std.OmsiStringConstIterator* iterator,
		std.OmsiStringConstIterator* _Right)
	{
		// Inequality is defined as the negation of the checked equality, so it raises the same
		// parameter errors.
		return !IteratorEquals(iterator, _Right);
	}

	internal static unsafe void ClearContainer(std.OmsiStringVectorHolder* container)
	{
		TidyContainer((std.OmsiStringVectorBase*)container);
	}

	internal static unsafe uint GetVectorSize(std.OmsiStringVector* vector)
	{
		int size;
		// With no buffer (first pointer 0), the result is 0 without touching the other pointers.
		if (*(int*)((byte*)vector + 12) == 0)
			size = 0;
		else
			size = (*(int*)((byte*)vector + 20) - *(int*)((byte*)vector + 12)) >> 2;
		return (uint)size;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool ReserveCapacity(
		std.OmsiStringVector* vector,
		uint _Capacity)
	{
		bool result;

		*(int*)((byte*)vector + 12) = 0;
		*(int*)((byte*)vector + 16) = 0;
		*(int*)((byte*)vector + 20) = 0;
		if (_Capacity != 0u)
		{
			// Requests above GetCapacity (1073741823 slots) go to ThrowLengthError instead of
			// allocating.
			if (GetCapacity(vector) < _Capacity)
			{
				ThrowLengthError();
			}
			else
			{
				*(COmsiString***)((byte*)vector + 12) = AllocateBuffer((std.OmsiStringAllocator*)((byte*)vector + 8), _Capacity);
				*(int*)((byte*)vector + 16) = *(int*)((byte*)vector + 12);
				*(int*)((byte*)vector + 20) = *(int*)((byte*)vector + 12) + (int)_Capacity * 4;
			}
			result = true;
		}
		else
		{
			// A zero capacity allocates nothing and reports false. The pointers stay at 0.
			result = false;
		}
		return result;
	}

	internal static unsafe void ReleaseStorage(std.OmsiStringVector* vector)
	{
		// Only a non-null buffer is torn down. The slot count for deallocation comes from end of
		// storage minus first.
		if (*(int*)((byte*)vector + 12) != 0)
		{
			DestroyRange(vector, *(COmsiString***)((byte*)vector + 12), *(COmsiString***)((byte*)vector + 16));
			DeallocateBuffer((std.OmsiStringAllocator*)((byte*)vector + 8), *(COmsiString***)((byte*)vector + 12), (uint)((*(int*)((byte*)vector + 20) - *(int*)((byte*)vector + 12)) >> 2));
		}
		*(int*)((byte*)vector + 12) = 0;
		*(int*)((byte*)vector + 16) = 0;
		*(int*)((byte*)vector + 20) = 0;
	}

	internal static unsafe COmsiString** UninitializedFillCount(
		std.OmsiStringVector* vector,
		COmsiString** _Ptr,
		uint _Count,
		COmsiString** _Val)
	{
		// The allocator sits at byte 8 of the vector. The return value is one past the last filled
		// slot, so 3 slots from 0x5000 end at 0x500C.
		UninitializedFillStrings(_Ptr, _Count, _Val, (std.OmsiStringAllocator*)((byte*)vector + 8));
		return (COmsiString**)((byte*)_Ptr + (int)(_Count * 4u));
	}

	internal static unsafe std.OmsiStringAllocator* GetAllocator(std.OmsiStringAllocator* result)
	{
		// Copies nothing and returns the destination as given.
		return result;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe std.OmsiStringAllocator* AssignAllocator(std.OmsiStringAllocator* result, std.OmsiStringAllocator* source)
	{
		return result;
	}

	internal static unsafe std.OmsiStringIterator* MakeIteratorAt(std.OmsiStringIterator* result,
		COmsiString** _Ptr,
		std._Container_base_aux* _Pvector)
	{
		InitIteratorAt((std.OmsiStringConstIterator*)result, _Ptr, _Pvector);
		return result;
	}

	internal static unsafe std.OmsiStringConstIterator* InitIteratorAt(std.OmsiStringConstIterator* iterator,
		COmsiString** _Ptr,
		std._Container_base_aux* _Pvector)
	{
		// The iterator's base is reset before binding, so any earlier container link is dropped.
		ResetIteratorBase((std.OmsiStringRanitBase*)iterator);
		// The pointer must lie within [first, last] of the container, inclusive at both ends, and
		// the container must be non-null. Otherwise _invalid_parameter_noinfo is raised.
		if (_Pvector == null ||
			(uint)(*(int*)((byte*)_Pvector + 12)) > (uint)_Ptr ||
			(uint)_Ptr > (uint)(*(int*)((byte*)_Pvector + 16)))
		{
			_invalid_parameter_noinfo();
		}
		BindIteratorToContainer((std._Iterator_base_aux*)iterator, _Pvector);
		*(COmsiString***)((byte*)iterator + 4) = _Ptr;
		return iterator;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IteratorEquals(std.OmsiStringConstIterator* iterator, std.OmsiStringConstIterator* _Right)
	{
		// Both iterators must pass the base-level checks before their pointers are compared.
		if (!IteratorIsValid((std._Iterator_base_aux*)iterator) ||
			!IteratorEquals((std._Iterator_base_aux*)iterator, (std._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		// Equality is plain pointer identity at offset 4.
		return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4);
	}

	internal static unsafe std.OmsiStringRanitBase* ResetIteratorBase(std.OmsiStringRanitBase* iterator)
	{
		ResetIteratorAux((std.OmsiStringIteratorCore*)iterator);
		return iterator;
	}

	internal static unsafe std.OmsiStringIteratorCore* ResetIteratorAux(std.OmsiStringIteratorCore* result)
	{
		InitIteratorBase((std._Iterator_base_aux*)result);
		return result;
	}

	internal static unsafe uint GetCapacity(
		std.OmsiStringVector* vector)
	{
		// The limit comes from the allocator. The vector itself does not cap the size.
		return GetMaxAllocationCount((std.OmsiStringAllocator*)((byte*)vector + 8));
	}

	internal static unsafe void DestroyRange(
		std.OmsiStringVector* vector,
		COmsiString** _First,
		COmsiString** _Last)
	{
		DeallocateStringRange(_First, _Last, (std.OmsiStringAllocator*)((byte*)vector + 8));
	}

	internal static unsafe void DeallocateBuffer(
		std.OmsiStringAllocator* allocator,
		COmsiString** _Ptr,
		uint count)
	{
		// The whole block is freed in one call. The count argument is not used.
		delete((void*)_Ptr);
	}

	internal static unsafe COmsiString** AllocateBuffer(
		std.OmsiStringAllocator* allocator,
		uint _Count)
	{
		// Delegates to AllocateStrings with the requested slot count.
		return AllocateStrings(_Count, 0);
	}

	internal static unsafe std.OmsiStringConstIterator* AdvanceIteratorBy(std.OmsiStringConstIterator* iterator, int _Off)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)iterator))
		{
			_invalid_parameter_noinfo();
		}
		// The target is computed first, so a bad offset is rejected before the iterator moves. For
		// example, pointer 0x6000 with _Off 2 gives 0x6008.
		uint target = (uint)(*(int*)((byte*)iterator + 4) + _Off * 4);
		// The target must stay inside [first, last], inclusive at both ends, so moving to end is
		// allowed but moving beyond it is not. Negative offsets are checked against first.
		if (target > (uint)(*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 16)) ||
			target < (uint)(*(int*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 12)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)((byte*)iterator + 4) += _Off * 4;
		return iterator;
	}

	internal static unsafe int IteratorDifference(std.OmsiStringConstIterator* iterator, std.OmsiStringConstIterator* _Right)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)iterator) ||
			!IteratorEquals((std._Iterator_base_aux*)iterator, (std._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		// The byte difference is divided by 4. Left at 0x7010 and right at 0x7004 give 3. The
		// result is negative when the left iterator is earlier.
		return (*(int*)((byte*)iterator + 4) - *(int*)((byte*)_Right + 4)) >> 2;
	}

	internal static unsafe uint GetMaxAllocationCount(std.OmsiStringAllocator* allocator)
	{
		// This fixed cap keeps count * 4 within a 32-bit unsigned value. The fallback to 1 only
		// guards against a cap of 0.
		uint maxCount = 1073741823u;
		uint result;
		if (0u < maxCount)
			result = maxCount;
		else
			result = 1u;
		return result;
	}

	internal static unsafe std.OmsiStringIterator* AdvanceIteratorOffset(std.OmsiStringIterator* result, int _Off)
	{
		// Shares the checked advance, so the same bounds rules apply to mutable iterators.
		AdvanceIteratorBy((std.OmsiStringConstIterator*)result, _Off);
		return result;
	}

	internal static unsafe COmsiString** InsertRangeAt(
		std.OmsiStringVector* vector,
		COmsiString** _First,
		COmsiString** _Last,
		COmsiString** _Ptr)
	{
		// Copies the range into uninitialized slots at _Ptr using the vector's allocator at byte
		// 8, and returns the end of the written range.
		return CopyStringsUninitialized(_First, _Last, _Ptr, (std.OmsiStringAllocator*)((byte*)vector + 8));
	}

	internal static unsafe std.AllocatorTag* GetAllocatorRef(std.AllocatorTag* result,
		std.OmsiStringAllocator* allocator)
	{
		return result;
	}

	internal static unsafe COmsiString** UncheckedIteratorBase(
		COmsiString*** _It)
	{
		std._Unchanged_checked_iterator_base_type_tag baseTypeTag = default(std._Unchanged_checked_iterator_base_type_tag);
		// The one-argument form supplies a default tag so the unwrapping overload below is
		// selected.
		return UncheckedIteratorBase(_It, baseTypeTag);
	}

	internal static unsafe std.random_access_iterator_tag* MirrorRandomAccessTag(
		std.random_access_iterator_tag* tag,
		COmsiString*** first,
		COmsiString*** last)
	{
		return tag;
	}

	internal static unsafe std._Scalar_ptr_iterator_tag MakeStringScalarPtrTag(
		COmsiString*** first,
		COmsiString*** last)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal static unsafe COmsiString** CopyStringRange(COmsiString** _First, COmsiString** _Last, COmsiString** _Dest, std.random_access_iterator_tag iteratorCategory, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		// The pointer element copy repeats the phone-model version: 4 bytes per element, an
		// overlap-safe move, and a return of the destination end.
		int count = (int)(((byte*)_Last - (byte*)_First) >> 2);
		COmsiString** end = (COmsiString**)((byte*)_Dest + count * 4);
		if (count > 0)
			memmove_s((void*)_Dest, (uint)(4 * count), (void*)_First, (uint)(4 * count));
		return end;
	}

	internal static unsafe void FillStringElements(
		COmsiString** _First,
		uint _Count,
		COmsiString** _Val,
		std.OmsiStringAllocator* allocator,
		std._Scalar_ptr_iterator_tag pointerCategory,
		std._Range_checked_iterator_tag rangeChecked)
	{
		// Delegates to FillStrings. The allocator and the tags are not read.
		FillStrings(_First, _Count, _Val);
	}

	internal static unsafe void DeallocateStringRange(COmsiString** _First, COmsiString** _Last, std.OmsiStringAllocator* _Al, std._Scalar_ptr_iterator_tag pointerCategory)
	{
	}

	internal static unsafe void FillStringBetween(COmsiString** _First, COmsiString** _Last, COmsiString** _Val)
	{
		// The loop ends only when _First reaches _Last exactly, so the range must contain whole
		// 4-byte slots.
		while (_First != _Last)
		{
			*(int*)_First = *(int*)_Val;
			_First = (COmsiString**)((byte*)_First + 4);
		}
	}

	internal static unsafe std._Undefined_move_tag UndefinedMoveTagMirror(COmsiString*** iterator)
	{
		return default(std._Undefined_move_tag);
	}

	internal static unsafe COmsiString** UncheckedIteratorBase(
		COmsiString*** _It,
		std._Unchanged_checked_iterator_base_type_tag baseTypeTag)
	{
		return *_It;
	}

	internal static unsafe COmsiString** MoveStringRange(COmsiString** _First, COmsiString** _Last, COmsiString** _Dest, std.OmsiStringAllocator* _Al, std._Undefined_move_tag moveCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		// Forwards to UninitializedCopyStrings. The move tag only selects this overload.
		return UninitializedCopyStrings(_First, _Last, _Dest, _Al);
	}

	internal static unsafe COmsiString** MoveStringRangeBackward(COmsiString** _First, COmsiString** _Last, COmsiString** _Dest, std.random_access_iterator_tag iteratorCategory, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		int count = (int)(((byte*)_Last - (byte*)_First) >> 2);
		// As with the phone-model version, _Dest is the end of the target. With 4 elements and
		// _Dest at 0x8020, the data lands at 0x8010.
		COmsiString** start = (COmsiString**)((byte*)_Dest - count * 4);
		if (count > 0)
			memmove_s((void*)start, (uint)(4 * count), (void*)_First, (uint)(4 * count));
		return start;
	}

	internal static unsafe std.random_access_iterator_tag* ForwardRandomAccessTag(
		std.random_access_iterator_tag* tag,
		COmsiString*** iterator)
	{
		return tag;
	}

	internal static unsafe void FillStringCount(COmsiString** _First, uint _Count, COmsiString** _Val, std._Range_checked_iterator_tag rangeChecked)
	{
		// Writes _Count copies of the pointer in *_Val. A count of 0 writes nothing.
		while (_Count > 0)
		{
			*(int*)_First = *(int*)_Val;
			--_Count;
			_First = (COmsiString**)((byte*)_First + 4);
		}
	}

	internal static unsafe COmsiString** CopyStringRangeUnsigned(COmsiString** _First, COmsiString** _Last, COmsiString** _Dest, std.OmsiStringAllocator* allocator, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		// An unsigned count of 4-byte elements. The destination end is returned even when nothing
		// is copied.
		uint count = (uint)(int)(((byte*)_Last - (byte*)_First) >> 2);
		COmsiString** end = (COmsiString**)((byte*)_Dest + (int)(count * 4u));
		if (count > 0u)
			memmove_s((void*)_Dest, count * 4u, (void*)_First, count * 4u);
		return end;
	}

	internal static unsafe IFirmwareVersionList* GetUpdateFirmwareList(CUpdateInformation* information)
	{
		// The firmware list is embedded at byte 4, so its address is returned instead of a stored
		// pointer. Both list accessors give the same address.
		return (IFirmwareVersionList*)((byte*)information + 4);
	}

	internal static unsafe IFirmwareVersionList* GetUpdateFirmwareListRef(
		CUpdateInformation* information)
	{
		return (IFirmwareVersionList*)((byte*)information + 4);
	}

	internal static unsafe void SetFirmwareId(
		CUpdateInformation* information,
		char* strFirmwareID)
	{
		// Copies the character data into the string at byte 32 through the char* overload of
		// AssignString.
		AssignString((std.wstring*)((byte*)information + 32), strFirmwareID);
	}

	internal static unsafe void SetUpdateRecommended(
		CUpdateInformation* information,
		uint nUpdateRecommended)
	{
		*(int*)((byte*)information + 60) = (int)nUpdateRecommended;
	}

	internal static unsafe void SetUpdateSupported(
		CUpdateInformation* information,
		int bUpdateSupported)
	{
		*(int*)((byte*)information + 64) = bUpdateSupported;
	}

	internal static unsafe char* GetFirmwareId(CUpdateInformation* information)
	{
		return GetStringData((std.wstring*)((byte*)information + 32));
	}

	internal static unsafe uint GetUpdateRecommended(
		CUpdateInformation* information)
	{
		return (uint)(*(int*)((byte*)information + 60));
	}

	internal static unsafe int GetUpdateSupported(CUpdateInformation* information)
	{
		return *(int*)((byte*)information + 64);
	}
}

namespace std {
	[Microsoft.VisualC.MiscellaneousBits(64)]
	[Microsoft.VisualC.DebugInfoInPDB]
	[System.Runtime.CompilerServices.NativeCppClass]
	internal struct NativeValue {
		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void CopyFrom(NativeValue* target, NativeValue* source)
		{
			// Copy assignment for this native value type delegates entirely to AssignValue.
			Module1.AssignValue(target, source);
		}
	}
}

namespace Nokia.ApplicationService.OmsiAdapter {
	public abstract class IProxySettingsPublic {

		public abstract string Address {
			get;
		}

		public abstract string Port {
			get;
		}

		public abstract string UserName {
			get;
		}

		public abstract string Password {
			get;
		}

		public abstract string AutoConfigScript {
			get;
		}

		protected IProxySettingsPublic() {
		}
	}

	public abstract class ISessionParametersPublic {

		public abstract string Language {
			get;
		}

		public abstract string Country {
			get;
		}

		public abstract bool IsOfflineMode {
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get;
		}

		public abstract IProxySettingsPublic ProxySettings {
			get;
		}

		public abstract System.Uri ClientWSUrl {
			get;
		}

		public abstract string UserName {
			get;
		}

		protected ISessionParametersPublic() {
		}
	}

	public abstract class IDeviceConnectionPublic {

		public abstract string Id {
			get;
		}

		public abstract bool IsPhoneConnected {
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get;
			[param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			set;
		}

		public abstract string Description {
			get;
			set;
		}

		protected IDeviceConnectionPublic() {
		}
	}

	public class DeviceConnectionCollection {
		/// <summary>
		/// Holds the connections in insertion order. Outside code can read them but not add to
		/// them.
		/// </summary>
		private System.Collections.ObjectModel.Collection<IDeviceConnectionPublic> m_list;

		public DeviceConnectionCollection() {
			m_list = new System.Collections.ObjectModel.Collection<IDeviceConnectionPublic>();
		}

		public int Count {
			get {
				return m_list.Count;
			}
		}

		public IDeviceConnectionPublic this[int index] {
			get {
				// Collection<T> throws ArgumentOutOfRangeException for an index below 0 or at or
				// above Count.
				return m_list[index];
			}
		}

		/// <summary>
		/// Protected, so only derived list classes can add entries. Each item is appended at the
		/// end.
		/// </summary>
		protected void Insert(IDeviceConnectionPublic item) {
			m_list.Add(item);
		}
	}

	/// <summary>
	/// Makes the inherited indexer the default member, so languages that use default properties can
	/// index the list directly.
	/// </summary>
	[System.Reflection.DefaultMember("Item")]
	public abstract class IDeviceConnectionListPublic : DeviceConnectionCollection {

		/// <summary>
		/// Two ways to add a connection: from a native connection pointer (internal only), or from
		/// plain values through the public overload.
		/// </summary>
		internal abstract unsafe IDeviceConnectionPublic Add(IDeviceConnection* deviceConnection);

		public abstract IDeviceConnectionPublic Add(string connectionId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isPhoneConnected, string description);

		public abstract void UpdateConnection(IDeviceConnectionPublic connection);

		protected IDeviceConnectionListPublic() {
		}
	}

	public abstract class IPhoneIdentifierPublic {

		public abstract string ImeiNumber {
			get;
			set;
		}

		public abstract string EsnNumber {
			get;
			set;
		}

		public abstract string MeidNumber {
			get;
			set;
		}

		protected IPhoneIdentifierPublic() {
		}
	}

	public abstract class IFirmwareVersionPublic {

		public abstract string Id {
			get;
		}

		public abstract string Version {
			get;
		}

		public abstract string ProductConfiguration {
			get;
		}

		public abstract string Description {
			get;
		}

		protected IFirmwareVersionPublic() {
		}
	}

	public class FirmwareVersionCollection {
		/// <summary>
		/// Mirrors DeviceConnectionCollection: reads are public, appending is left to subclasses
		/// through Insert.
		/// </summary>
		private System.Collections.ObjectModel.Collection<IFirmwareVersionPublic> m_list;

		public FirmwareVersionCollection() {
			m_list = new System.Collections.ObjectModel.Collection<IFirmwareVersionPublic>();
		}

		public int Count {
			get {
				return m_list.Count;
			}
		}

		public IFirmwareVersionPublic this[int index] {
			get {
				return m_list[index];
			}
		}

		/// <summary>
		/// Appends the version at the end of the list, so indices follow insertion order.
		/// </summary>
		protected void Insert(IFirmwareVersionPublic item) {
			m_list.Add(item);
		}
	}

	[System.Reflection.DefaultMember("Item")]
	public abstract class IFirmwareVersionListPublic : FirmwareVersionCollection {

		/// <summary>
		/// Creates and adds an entry from its four text fields. The implementation is supplied by
		/// concrete subclasses.
		/// </summary>
		public abstract IFirmwareVersionPublic Add(string id, string version, string productConfiguration, string description);

		protected IFirmwareVersionListPublic() {
		}
	}

	public abstract class IPartialBackupOptionPublic {

		public abstract string Id {
			get;
		}

		public abstract bool IsDefault {
			[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			get;
		}

		public abstract string Description {
			get;
		}

		protected IPartialBackupOptionPublic() {
		}
	}
}
