/*
 * Reads and writes the fields of phone, identifier, backup-option, client-string and model records
 * at fixed byte offsets, and implements the bounds-checked pointer vectors and iterators that hold
 * backup options and model records. Text fields go through AssignString and GetStringData on wide
 * strings embedded at those offsets, and nested objects are handed out as interior pointers into
 * the owning record. Each vector keeps its allocator at +8 and its first, last and end-of-storage
 * slot pointers at +12, +16 and +20, and every iterator keeps its current slot at +4. An iterator
 * must be built through an init function, which binds it to a vector, before any dereference,
 * increment, offset or difference. Each of those operations checks validity and range and calls
 * _invalid_parameter_noinfo on failure, and the option and model halves mirror each other step for
 * step.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;

internal partial class Module1
{
	/// <summary>
	/// Copies the pointer slots in [_First, _Last) to _Dest with memmove_s, which handles
	/// overlapping ranges, and returns one past the last written slot. Example: three slots with
	/// 4-byte pointers move 12 bytes and return _Dest + 3, while an empty range copies nothing and
	/// returns _Dest.
	/// </summary>
	internal static unsafe CModuleInformation** MoveModuleInfoPointers(CModuleInformation** _First, CModuleInformation** _Last, CModuleInformation** _Dest, ModuleInformationAllocator* allocator, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		uint count = (uint)(_Last - _First);
		CModuleInformation** end = _Dest + count;
		if (count > 0u)
		{
			uint bytes = count * (uint)sizeof(CModuleInformation*);
			memmove_s(_Dest, bytes, _First, bytes);
		}
		return end;
	}

	/// <summary>
	/// Stores the URL into the wide string embedded 4 bytes into the client record, using
	/// AssignString.
	/// </summary>
	internal static unsafe void SetClientWsUrl(COmsiClient* e, char* strClientWSUrl)
	{
		AssignString((wstring*)((byte*)e + 4), strClientWSUrl);
	}

	internal static unsafe void ReportClientAction(COmsiClient* e, char* strActionID, ErrorCode eCode, char* strDescription)
	{
	}

	/// <summary>
	/// Reads the wide string at offset 4, the same field that SetClientString and CopyClientString
	/// write.
	/// </summary>
	internal static unsafe char* GetClientString(COmsiString* e)
	{
		return GetStringData((wstring*)((byte*)e + 4));
	}

	internal static unsafe void SetClientString(COmsiString* e, char* strString)
	{
		AssignString((wstring*)((byte*)e + 4), strString);
	}

	/// <summary>
	/// Assigns srcString's offset-4 string into e's and returns e, so the call can be chained like
	/// an assignment.
	/// </summary>
	internal static unsafe COmsiString* CopyClientString(COmsiString* e, COmsiString* srcString)
	{
		AssignString((wstring*)((byte*)e + 4), (wstring*)((byte*)srcString + 4));
		return e;
	}

	/// <summary>
	/// CPartialBackupOption is used with this layout: the id string at +4, the default flag as an
	/// int at +32, and the description string at +36. Each getter below pairs with the setter on
	/// the same offset.
	/// </summary>
	internal static unsafe char* GetOptionId(CPartialBackupOption* e)
	{
		return GetStringData((wstring*)((byte*)e + 4));
	}

	/// <summary>
	/// Returns the raw int at +32 unchanged, so any nonzero value stored by SetOptionDefault comes
	/// back as-is rather than as 1.
	/// </summary>
	internal static unsafe int GetOptionDefault(CPartialBackupOption* e)
	{
		return *(int*)((byte*)e + 32);
	}

	internal static unsafe char* GetOptionDescription(CPartialBackupOption* e)
	{
		return GetStringData((wstring*)((byte*)e + 36));
	}

	internal static unsafe void SetOptionId(CPartialBackupOption* e, char* strOptionID)
	{
		AssignString((wstring*)((byte*)e + 4), strOptionID);
	}

	internal static unsafe void SetOptionDefault(CPartialBackupOption* e, int bDefault)
	{
		*(int*)((byte*)e + 32) = bDefault;
	}

	internal static unsafe void SetOptionDescription(CPartialBackupOption* e, char* strDescription)
	{
		AssignString((wstring*)((byte*)e + 36), strDescription);
	}

	/// <summary>
	/// Calls bwr on e, then frees e only when bit 0 of p is set, and returns e in both cases. With
	/// p = 1 the returned value is the freed address; with p = 0 the object stays allocated.
	/// </summary>
	internal static unsafe void* DeletePartialBackupOption(CPartialBackupOption* e, uint p)
	{
		bwr(e);
		if ((p & 1u) != 0u)
		{
			delete(e);
		}
		return e;
	}

	/// <summary>
	/// Counts the options in the vector embedded at +4 of the list.
	/// </summary>
	internal static unsafe uint GetOptionListCount(CPartialBackupOptionList* e)
	{
		return GetOptionListSize((std.PartialBackupOptionVector*)((byte*)e + 4));
	}

	/// <summary>
	/// Any index at or past the size returns null instead of failing. With three options, indexes 0
	/// to 2 return the stored pointer and index 3 returns null.
	/// </summary>
	internal static unsafe IPartialBackupOption* GetOptionListItem(CPartialBackupOptionList* e, uint nIndex)
	{
		std.PartialBackupOptionVector* options = (std.PartialBackupOptionVector*)((byte*)e + 4);
		if (nIndex >= 0u && GetOptionListSize(options) > nIndex)
		{
			return *(IPartialBackupOption**)GetPartialBackupOptionElement(options, nIndex);
		}
		return null;
	}

	/// <summary>
	/// Builds an iterator at the first slot (+12) bound to e. OptionListEndIterator does the same
	/// with the last slot (+16), so a loop runs from begin for as long as OptionIteratorNotEqual
	/// against end is true.
	/// </summary>
	internal static unsafe std.PartialBackupOptionIterator* OptionListBeginIterator(std.PartialBackupOptionVector* e, std.PartialBackupOptionIterator* p)
	{
		InitOptionIterator(p, *(CPartialBackupOption***)((byte*)e + 12), (std._Container_base_aux*)e);
		return p;
	}

	internal static unsafe std.PartialBackupOptionIterator* OptionListEndIterator(std.PartialBackupOptionVector* e, std.PartialBackupOptionIterator* p)
	{
		InitOptionIterator(p, *(CPartialBackupOption***)((byte*)e + 16), (std._Container_base_aux*)e);
		return p;
	}

	/// <summary>
	/// Size is last minus first, counted in slots. For an empty vector whose three pointers are
	/// null, this gives 0.
	/// </summary>
	internal static unsafe uint GetOptionListSize(std.PartialBackupOptionVector* e)
	{
		CPartialBackupOption** first = *(CPartialBackupOption***)((byte*)e + 12);
		CPartialBackupOption** last = *(CPartialBackupOption***)((byte*)e + 16);
		return (uint)(last - first);
	}

	/// <summary>
	/// Dereferencing goes through the checked const-iterator path, so an invalid iterator or one at
	/// the end position reaches _invalid_parameter_noinfo.
	/// </summary>
	internal static unsafe CPartialBackupOption** GetOptionIteratorTarget(std.PartialBackupOptionIterator* e)
	{
		return DereferenceOptionIterator((std.PartialBackupOptionConstIterator*)e);
	}

	internal static unsafe std.PartialBackupOptionIterator* IncrementOptionIterator(std.PartialBackupOptionIterator* e)
	{
		AdvanceIterator((std.PartialBackupOptionConstIterator*)e);
		return e;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool OptionIteratorNotEqual(std.PartialBackupOptionConstIterator* e, std.PartialBackupOptionConstIterator* _Right)
	{
		// Returns true when the two iterators point at different slots. The checked IteratorEquals
		// underneath still rejects iterators that fail its validity checks.
		return !IteratorEquals(e, _Right);
	}

	/// <summary>
	/// Disposes the holder by passing it to DisposePartialBackupOptionVectorBase as the vector
	/// base.
	/// </summary>
	internal static unsafe void ResetOptionVector(std.PartialBackupOptionVectorHolder* e)
	{
		DisposePartialBackupOptionVectorBase((std.PartialBackupOptionVectorBase*)e);
	}

	/// <summary>
	/// Capacity is end-of-storage (+20) minus first, and a null first returns 0 without reading
	/// +20. Example: after ReserveOptionList(e, 4), this returns 4 while GetOptionListSize returns
	/// 0.
	/// </summary>
	internal static unsafe uint GetOptionVectorCapacity(std.PartialBackupOptionVector* e)
	{
		CPartialBackupOption** first = *(CPartialBackupOption***)((byte*)e + 12);
		if (first == null)
		{
			return 0u;
		}
		CPartialBackupOption** end = *(CPartialBackupOption***)((byte*)e + 20);
		return (uint)(end - first);
	}

	internal static unsafe std.PartialBackupOptionConstIterator* OptionListBeginPointer(std.PartialBackupOptionVector* e, std.PartialBackupOptionConstIterator* p)
	{
		InitIteratorWithContainer(p, *(CPartialBackupOption***)((byte*)e + 12), (std._Container_base_aux*)e);
		return p;
	}

	/// <summary>
	/// Resets the vector to an empty, unallocated state, then allocates room for _Capacity slots. A
	/// zero request returns false and leaves all three pointers null. Otherwise last is set equal
	/// to first, so the size stays 0 while end sits _Capacity slots past first.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReserveOptionList(std.PartialBackupOptionVector* e, uint _Capacity)
	{
		CPartialBackupOption*** first = (CPartialBackupOption***)((byte*)e + 12);
		CPartialBackupOption*** last = (CPartialBackupOption***)((byte*)e + 16);
		CPartialBackupOption*** end = (CPartialBackupOption***)((byte*)e + 20);
		*first = null;
		*last = null;
		*end = null;
		if (_Capacity == 0u)
		{
			return false;
		}
		// The request is checked against GetOptionMaxSize before allocating. A larger count goes
		// to ThrowPartialBackupOptionVectorTooLong and never reaches AllocateOptionBuffer.
		if (GetOptionMaxSize(e) < _Capacity)
		{
			ThrowPartialBackupOptionVectorTooLong();
		}
		else
		{
			*first = AllocateOptionBuffer((PartialBackupOptionAllocator*)((byte*)e + 8), _Capacity);
			*last = *first;
			*end = *first + _Capacity;
		}
		return true;
	}

	/// <summary>
	/// Destroys the live range [first, last), hands the whole buffer of end - first slots to
	/// DeallocateOptionBuffer, then nulls all three pointers. When first is already null, both
	/// calls are skipped and the pointers are simply rewritten to null, so a second call changes
	/// nothing.
	/// </summary>
	internal static unsafe void ReleaseOptionList(std.PartialBackupOptionVector* e)
	{
		CPartialBackupOption*** first = (CPartialBackupOption***)((byte*)e + 12);
		CPartialBackupOption*** last = (CPartialBackupOption***)((byte*)e + 16);
		CPartialBackupOption*** end = (CPartialBackupOption***)((byte*)e + 20);
		if (*first != null)
		{
			DestroyOptionRange(e, *first, *last);
			DeallocateOptionBuffer((PartialBackupOptionAllocator*)((byte*)e + 8), *first, (uint)(*end - *first));
		}
		*first = null;
		*last = null;
		*end = null;
	}

	/// <summary>
	/// Fills _Count raw slots starting at _Ptr with *_Val, using the allocator at +8. It returns
	/// the slot after the last one filled, so _Count 2 returns _Ptr + 2.
	/// </summary>
	internal static unsafe CPartialBackupOption** UninitCopyOptions(std.PartialBackupOptionVector* e, CPartialBackupOption** _Ptr, uint _Count, CPartialBackupOption** _Val)
	{
		UninitializedFillPartialBackupOptions(_Ptr, _Count, _Val, (PartialBackupOptionAllocator*)((byte*)e + 8));
		return _Ptr + _Count;
	}

	internal static unsafe PartialBackupOptionAllocator* GetOptionAllocator(PartialBackupOptionAllocator* e)
	{
		return e;
	}

	[SpecialName]
	internal static unsafe PartialBackupOptionAllocator* SetOptionAllocator(PartialBackupOptionAllocator* e, PartialBackupOptionAllocator* p)
	{
		return e;
	}

	/// <summary>
	/// The const-iterator initializer does all the work; this wrapper only narrows the type and
	/// returns e.
	/// </summary>
	internal static unsafe std.PartialBackupOptionIterator* InitOptionIterator(std.PartialBackupOptionIterator* e, CPartialBackupOption** _Ptr, std._Container_base_aux* _Pvector)
	{
		InitIteratorWithContainer((std.PartialBackupOptionConstIterator*)e, _Ptr, _Pvector);
		return e;
	}

	/// <summary>
	/// Two checks come before the read: the iterator must pass IteratorIsValid, and its slot must
	/// lie before the bound container's last pointer.
	/// </summary>
	internal static unsafe CPartialBackupOption** DereferenceOptionIterator(std.PartialBackupOptionConstIterator* e)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)e))
		{
			_invalid_parameter_noinfo();
		}
		CPartialBackupOption** current = *(CPartialBackupOption***)((byte*)e + 4);
		// The container's last pointer is at +16 of the container returned by GetIteratorContainer. current == last
		// is the end position and may not be dereferenced.
		CPartialBackupOption** last = *(CPartialBackupOption***)((byte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 16);
		if (current >= last)
		{
			_invalid_parameter_noinfo();
		}
		return *(CPartialBackupOption***)((byte*)e + 4);
	}

	/// <summary>
	/// Moves one slot forward after the same two checks as dereferencing, so stepping from the end
	/// position fails. Example: with slots 0 to 2, advancing from slot 2 lands on last, and a
	/// further advance reaches _invalid_parameter_noinfo.
	/// </summary>
	internal static unsafe std.PartialBackupOptionConstIterator* AdvanceIterator(std.PartialBackupOptionConstIterator* e)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)e))
		{
			_invalid_parameter_noinfo();
		}
		CPartialBackupOption*** current = (CPartialBackupOption***)((byte*)e + 4);
		CPartialBackupOption** last = *(CPartialBackupOption***)((byte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 16);
		if (*current >= last)
		{
			_invalid_parameter_noinfo();
		}
		*current = *current + 1;
		return e;
	}

	/// <summary>
	/// Compares only the slot pointers at +4. Before that, e must be valid and the base-level
	/// IteratorEquals on the two iterator bases must succeed.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorEquals(std.PartialBackupOptionConstIterator* e, std.PartialBackupOptionConstIterator* _Right)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)e) || !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(CPartialBackupOption***)((byte*)e + 4) == *(CPartialBackupOption***)((byte*)_Right + 4);
	}

	/// <summary>
	/// The limit comes from the allocator stored at +8 of the vector, through
	/// GetOptionMaxAllocCount.
	/// </summary>
	internal static unsafe uint GetOptionMaxSize(std.PartialBackupOptionVector* e)
	{
		return GetOptionMaxAllocCount((PartialBackupOptionAllocator*)((byte*)e + 8));
	}

	/// <summary>
	/// Passes the range to DisposeOptionRange together with the vector's allocator.
	/// ReleaseOptionList calls this before it frees the buffer.
	/// </summary>
	internal static unsafe void DestroyOptionRange(std.PartialBackupOptionVector* e, CPartialBackupOption** _First, CPartialBackupOption** _Last)
	{
		DisposeOptionRange(_First, _Last, (PartialBackupOptionAllocator*)((byte*)e + 8));
	}

	/// <summary>
	/// Frees the buffer with delete on its first slot.
	/// </summary>
	internal static unsafe void DeallocateOptionBuffer(PartialBackupOptionAllocator* e, CPartialBackupOption** _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Allocates _Count slots through AllocatePartialBackupOptionPointers. ReserveOptionList calls
	/// this only after the max-size check passes.
	/// </summary>
	internal static unsafe CPartialBackupOption** AllocateOptionBuffer(PartialBackupOptionAllocator* e, uint _Count)
	{
		return AllocatePartialBackupOptionPointers(_Count, null);
	}

	/// <summary>
	/// Accepts any _Ptr from first to last inclusive, so the end position is a legal iterator
	/// value. A null container, or a position before first or past last, reaches
	/// _invalid_parameter_noinfo. The iterator base is reset through ReadIteratorBase before the
	/// check.
	/// </summary>
	internal static unsafe std.PartialBackupOptionConstIterator* InitIteratorWithContainer(std.PartialBackupOptionConstIterator* e, CPartialBackupOption** _Ptr, std._Container_base_aux* _Pvector)
	{
		ReadIteratorBase((std.PartialBackupOptionRanitBase*)e);
		if (_Pvector == null
			|| *(CPartialBackupOption***)((byte*)_Pvector + 12) > _Ptr
			|| !(_Ptr <= *(CPartialBackupOption***)((byte*)_Pvector + 16)))
		{
			_invalid_parameter_noinfo();
		}
		// The container is bound before the slot is stored, so later checks through GetIteratorContainer see the
		// right vector.
		BindIteratorToContainer((std._Iterator_base_aux*)e, _Pvector);
		*(CPartialBackupOption***)((byte*)e + 4) = _Ptr;
		return e;
	}

	/// <summary>
	/// The target position is computed and checked against [first, last] of the bound container
	/// before the iterator moves. Example: with three elements and current at index 1, _Off 2
	/// reaches last and succeeds, while _Off 3 or _Off -2 fails.
	/// </summary>
	internal static unsafe std.PartialBackupOptionConstIterator* OffsetIterator(std.PartialBackupOptionConstIterator* e, int _Off)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)e))
		{
			_invalid_parameter_noinfo();
		}
		CPartialBackupOption*** current = (CPartialBackupOption***)((byte*)e + 4);
		byte* container = (byte*)GetIteratorContainer((std._Iterator_base_aux*)e);
		CPartialBackupOption** target = *current + _Off;
		if (target > *(CPartialBackupOption***)(container + 16) || target < *(CPartialBackupOption***)(container + 12))
		{
			_invalid_parameter_noinfo();
		}
		*current = *current + _Off;
		return e;
	}

	/// <summary>
	/// Returns e's slot minus _Right's slot, in elements. No order is required, so the result can
	/// be negative: begin minus end of a three-element vector gives -3.
	/// </summary>
	internal static unsafe int IteratorDifference(std.PartialBackupOptionConstIterator* e, std.PartialBackupOptionConstIterator* _Right)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)e) || !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return (int)(*(CPartialBackupOption***)((byte*)e + 4) - *(CPartialBackupOption***)((byte*)_Right + 4));
	}

	/// <summary>
	/// Part of the reset chain ReadIteratorBase, then ResetIteratorBase, then InitIteratorBase,
	/// which resets the shared iterator base.
	/// </summary>
	internal static unsafe std.PartialBackupOptionRanitBase* ReadIteratorBase(std.PartialBackupOptionRanitBase* e)
	{
		ResetIteratorBase((std.PartialBackupOptionIteratorCore*)e);
		return e;
	}

	internal static unsafe std.PartialBackupOptionIteratorCore* ResetIteratorBase(std.PartialBackupOptionIteratorCore* e)
	{
		InitIteratorBase((std._Iterator_base_aux*)e);
		return e;
	}

	/// <summary>
	/// Returns the fixed count 1073741823. Because that count is positive, the condition always
	/// picks it and never the fallback of 1.
	/// </summary>
	internal static unsafe uint GetOptionMaxAllocCount(PartialBackupOptionAllocator* e)
	{
		uint count = 1073741823u;
		return 0u < count ? count : 1u;
	}

	/// <summary>
	/// Applies the checked OffsetIterator to the mutable iterator, so the same [first, last] bounds
	/// rule holds.
	/// </summary>
	internal static unsafe std.PartialBackupOptionIterator* OffsetOptionIterator(std.PartialBackupOptionIterator* e, int _Off)
	{
		OffsetIterator((std.PartialBackupOptionConstIterator*)e, _Off);
		return e;
	}

	/// <summary>
	/// Moves [_First, _Last) into raw slots at _Ptr through UninitializedMovePartialBackupOptions
	/// with the vector's allocator, and returns whatever that call returns.
	/// </summary>
	internal static unsafe CPartialBackupOption** MoveOptionsToPosition(std.PartialBackupOptionVector* e, CPartialBackupOption** _First, CPartialBackupOption** _Last, CPartialBackupOption** _Ptr)
	{
		return UninitializedMovePartialBackupOptions(_First, _Last, _Ptr, (PartialBackupOptionAllocator*)((byte*)e + 8));
	}

	internal static unsafe AllocatorTag* ForwardAllocatorTag(AllocatorTag* e, PartialBackupOptionAllocator* p)
	{
		return e;
	}

	/// <summary>
	/// Unwraps the slot pointer held at *_It by passing an unchanged-base tag to
	/// GetUncheckedOptionPointer, which returns *_It.
	/// </summary>
	internal static unsafe CPartialBackupOption** GetUncheckedOptionIterator(CPartialBackupOption*** _It)
	{
		std._Unchanged_checked_iterator_base_type_tag tag = default(std._Unchanged_checked_iterator_base_type_tag);
		return GetUncheckedOptionPointer(_It, tag);
	}

	internal static unsafe std.random_access_iterator_tag* IdentityRandomAccessTag(std.random_access_iterator_tag* e, CPartialBackupOption*** p, CPartialBackupOption*** s)
	{
		return e;
	}

	internal static unsafe std._Scalar_ptr_iterator_tag ScalarIteratorTag(CPartialBackupOption*** e, CPartialBackupOption*** p)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Copies forward with memmove_s and returns _Dest + count. The count is a signed element
	/// difference, and an empty range copies nothing and returns _Dest.
	/// </summary>
	internal static unsafe CPartialBackupOption** CopyOptionRangeForward(CPartialBackupOption** _First, CPartialBackupOption** _Last, CPartialBackupOption** _Dest, std.random_access_iterator_tag iteratorCategory, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		int count = (int)(_Last - _First);
		CPartialBackupOption** end = _Dest + count;
		if (count > 0)
		{
			uint bytes = (uint)(count * sizeof(CPartialBackupOption*));
			memmove_s(_Dest, bytes, _First, bytes);
		}
		return end;
	}

	/// <summary>
	/// Hands the filling of _Count slots with *_Val to FillPartialBackupOptions.
	/// </summary>
	internal static unsafe void FillOptionRange(CPartialBackupOption** _First, uint _Count, CPartialBackupOption** _Val, PartialBackupOptionAllocator* allocator, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		FillPartialBackupOptions(_First, _Count, _Val);
	}

	internal static unsafe void DisposeOptionRange(CPartialBackupOption** _First, CPartialBackupOption** _Last, PartialBackupOptionAllocator* _Al, std._Scalar_ptr_iterator_tag pointerCategory)
	{
	}

	/// <summary>
	/// Writes *_Val into every slot in [_First, _Last). When _First equals _Last, nothing is
	/// written.
	/// </summary>
	internal static unsafe void CopyAssignOptions(CPartialBackupOption** _First, CPartialBackupOption** _Last, CPartialBackupOption** _Val)
	{
		for (; _First != _Last; _First++)
		{
			*_First = *_Val;
		}
	}

	internal static unsafe std._Undefined_move_tag UndefinedMoveTag(CPartialBackupOption*** e)
	{
		return default(std._Undefined_move_tag);
	}

	internal static unsafe CPartialBackupOption** GetUncheckedOptionPointer(CPartialBackupOption*** _It, std._Unchanged_checked_iterator_base_type_tag baseTypeTag)
	{
		return *_It;
	}

	/// <summary>
	/// The copy into allocated slots is done by CopyPartialBackupOptionsToAllocated, using the
	/// given allocator.
	/// </summary>
	internal static unsafe CPartialBackupOption** MoveOptionRangeAllocated(CPartialBackupOption** _First, CPartialBackupOption** _Last, CPartialBackupOption** _Dest, PartialBackupOptionAllocator* _Al, std._Undefined_move_tag moveCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		return CopyPartialBackupOptionsToAllocated(_First, _Last, _Dest, _Al);
	}

	/// <summary>
	/// _Dest marks the end of the destination, so the block is placed to end just before _Dest and
	/// its start is returned. Example: count 2 with _Dest at slot 5 fills slots 3 and 4 and returns
	/// slot 3. memmove_s keeps the copy correct when the ranges overlap.
	/// </summary>
	internal static unsafe CPartialBackupOption** CopyOptionRangeBackward(CPartialBackupOption** _First, CPartialBackupOption** _Last, CPartialBackupOption** _Dest, std.random_access_iterator_tag iteratorCategory, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		int count = (int)(_Last - _First);
		CPartialBackupOption** start = _Dest - count;
		if (count > 0)
		{
			uint bytes = (uint)(count * sizeof(CPartialBackupOption*));
			memmove_s(start, bytes, _First, bytes);
		}
		return start;
	}

	internal static unsafe std.random_access_iterator_tag* RandomAccessTagIdentity(std.random_access_iterator_tag* e, CPartialBackupOption*** p)
	{
		return e;
	}

	/// <summary>
	/// Writes *_Val into _Count consecutive slots starting at _First, counting down to zero. A zero
	/// count writes nothing.
	/// </summary>
	internal static unsafe void FillOptionRangeCount(CPartialBackupOption** _First, uint _Count, CPartialBackupOption** _Val, std._Range_checked_iterator_tag rangeChecked)
	{
		for (; 0u < _Count; _Count--, _First++)
		{
			*_First = *_Val;
		}
	}

	/// <summary>
	/// Copies option slots forward with an unsigned count and memmove_s, in the same way as
	/// MoveModuleInfoPointers, and returns _Dest + count.
	/// </summary>
	internal static unsafe CPartialBackupOption** MoveOptionRangeForward(CPartialBackupOption** _First, CPartialBackupOption** _Last, CPartialBackupOption** _Dest, PartialBackupOptionAllocator* allocator, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		uint count = (uint)(_Last - _First);
		CPartialBackupOption** end = _Dest + count;
		if (count > 0u)
		{
			uint bytes = count * (uint)sizeof(CPartialBackupOption*);
			memmove_s(_Dest, bytes, _First, bytes);
		}
		return end;
	}

	/// <summary>
	/// CPhoneIdentifier holds three wide strings 28 bytes apart, at +4, +32 and +60. Each getter
	/// reads one through GetStringData, and the matching setter below writes the same offset.
	/// </summary>
	internal static unsafe char* GetPhoneImei(CPhoneIdentifier* e)
	{
		return GetStringData((wstring*)((byte*)e + 4));
	}

	internal static unsafe char* GetPhoneEsn(CPhoneIdentifier* e)
	{
		return GetStringData((wstring*)((byte*)e + 32));
	}

	internal static unsafe char* GetPhoneMeid(CPhoneIdentifier* e)
	{
		return GetStringData((wstring*)((byte*)e + 60));
	}

	internal static unsafe void SetPhoneImei(CPhoneIdentifier* e, char* strIMEINumber)
	{
		AssignString((wstring*)((byte*)e + 4), strIMEINumber);
	}

	internal static unsafe void SetPhoneEsn(CPhoneIdentifier* e, char* strESNNumber)
	{
		AssignString((wstring*)((byte*)e + 32), strESNNumber);
	}

	internal static unsafe void SetPhoneMeid(CPhoneIdentifier* e, char* strMEIDNumber)
	{
		AssignString((wstring*)((byte*)e + 60), strMEIDNumber);
	}

	/// <summary>
	/// Assigns all three strings from srcIdentifier in offset order and returns e, so it acts as an
	/// assignment on the whole record.
	/// </summary>
	internal static unsafe CPhoneIdentifier* CopyPhoneIdentifier(CPhoneIdentifier* e, CPhoneIdentifier* srcIdentifier)
	{
		AssignString((wstring*)((byte*)e + 4), (wstring*)((byte*)srcIdentifier + 4));
		AssignString((wstring*)((byte*)e + 32), (wstring*)((byte*)srcIdentifier + 32));
		AssignString((wstring*)((byte*)e + 60), (wstring*)((byte*)srcIdentifier + 60));
		return e;
	}

	/// <summary>
	/// Sub-objects of CPhoneInformation are embedded, so these getters return interior addresses
	/// instead of reading stored pointers. The offsets are identifier at +4, firmware at +92,
	/// option list at +208, function support at +236 and binary at +348. Each Ref variant returns
	/// the same address as its plain twin.
	/// </summary>
	internal static unsafe IPhoneIdentifier* GetPhoneIdentifier(CPhoneInformation* e)
	{
		return (IPhoneIdentifier*)((byte*)e + 4);
	}

	internal static unsafe IPhoneIdentifier* GetPhoneIdentifierRef(CPhoneInformation* e)
	{
		return (IPhoneIdentifier*)((byte*)e + 4);
	}

	internal static unsafe IFirmwareVersion* GetFirmwareVersion(CPhoneInformation* e)
	{
		return (IFirmwareVersion*)((byte*)e + 92);
	}

	internal static unsafe IFirmwareVersion* GetFirmwareVersionRef(CPhoneInformation* e)
	{
		return (IFirmwareVersion*)((byte*)e + 92);
	}

	/// <summary>
	/// The text fields of CPhoneInformation sit at +264 for the hardware id, +292 for the model
	/// name and +320 for the serial number. Each is written with AssignString and read with
	/// GetStringData.
	/// </summary>
	internal static unsafe void SetHardwareId(CPhoneInformation* e, char* strHardwareID)
	{
		AssignString((wstring*)((byte*)e + 264), strHardwareID);
	}

	internal static unsafe char* GetHardwareId(CPhoneInformation* e)
	{
		return GetStringData((wstring*)((byte*)e + 264));
	}

	internal static unsafe void SetModelName(CPhoneInformation* e, char* strModelName)
	{
		AssignString((wstring*)((byte*)e + 292), strModelName);
	}

	internal static unsafe char* GetModelName(CPhoneInformation* e)
	{
		return GetStringData((wstring*)((byte*)e + 292));
	}

	internal static unsafe void SetSerialNumber(CPhoneInformation* e, char* strSerialNumber)
	{
		AssignString((wstring*)((byte*)e + 320), strSerialNumber);
	}

	internal static unsafe char* GetSerialNumber(CPhoneInformation* e)
	{
		return GetStringData((wstring*)((byte*)e + 320));
	}

	internal static unsafe IPartialBackupOptionList* GetPartialBackupOptions(CPhoneInformation* e)
	{
		return (IPartialBackupOptionList*)((byte*)e + 208);
	}

	internal static unsafe IPartialBackupOptionList* GetPartialBackupOptionsRef(CPhoneInformation* e)
	{
		return (IPartialBackupOptionList*)((byte*)e + 208);
	}

	internal static unsafe IFunctionSupport* GetFunctionSupport(CPhoneInformation* e)
	{
		return (IFunctionSupport*)((byte*)e + 236);
	}

	internal static unsafe IFunctionSupport* GetFunctionSupportRef(CPhoneInformation* e)
	{
		return (IFunctionSupport*)((byte*)e + 236);
	}

	internal static unsafe IBinary* GetBinary(CPhoneInformation* e)
	{
		return (IBinary*)((byte*)e + 348);
	}

	/// <summary>
	/// CPhoneModelInformation is used with this layout: the name string at +4, a string list at
	/// +32, function support at +60 and a binary at +88. The list, support and binary getters
	/// return interior addresses.
	/// </summary>
	internal static unsafe char* GetModelInfoName(CPhoneModelInformation* e)
	{
		return GetStringData((wstring*)((byte*)e + 4));
	}

	internal static unsafe IStringList* GetModelStringList(CPhoneModelInformation* e)
	{
		return (IStringList*)((byte*)e + 32);
	}

	internal static unsafe IStringList* GetModelStringListRef(CPhoneModelInformation* e)
	{
		return (IStringList*)((byte*)e + 32);
	}

	internal static unsafe IFunctionSupport* GetModelFunctionSupport(CPhoneModelInformation* e)
	{
		return (IFunctionSupport*)((byte*)e + 60);
	}

	internal static unsafe IFunctionSupport* GetModelFunctionSupportRef(CPhoneModelInformation* e)
	{
		return (IFunctionSupport*)((byte*)e + 60);
	}

	internal static unsafe IBinary* GetModelBinary(CPhoneModelInformation* e)
	{
		return (IBinary*)((byte*)e + 88);
	}

	internal static unsafe void SetModelInfoName(CPhoneModelInformation* e, char* strModelName)
	{
		AssignString((wstring*)((byte*)e + 4), strModelName);
	}

	/// <summary>
	/// Calls cav on e, then frees e only when bit 0 of p is set, and returns e in both cases.
	/// </summary>
	internal static unsafe void* DeletePhoneModelInformation(CPhoneModelInformation* e, uint p)
	{
		cav(e);
		if ((p & 1u) != 0u)
		{
			delete(e);
		}
		return e;
	}

	/// <summary>
	/// Counts the model records in the vector embedded at +4 of the list.
	/// </summary>
	internal static unsafe uint GetPhoneModelCount(CPhoneModelInformationList* e)
	{
		return GetPhoneModelListSize((std.PhoneModelInformationVector*)((byte*)e + 4));
	}

	/// <summary>
	/// Out-of-range indexes return null. With two models, index 1 returns the stored pointer and
	/// index 2 returns null.
	/// </summary>
	internal static unsafe IPhoneModelInformation* GetPhoneModelAt(CPhoneModelInformationList* e, uint nIndex)
	{
		std.PhoneModelInformationVector* models = (std.PhoneModelInformationVector*)((byte*)e + 4);
		if (nIndex >= 0u && GetPhoneModelListSize(models) > nIndex)
		{
			return *(IPhoneModelInformation**)GetPhoneModelElement(models, nIndex);
		}
		return null;
	}

	/// <summary>
	/// Begin and end iterators bind to the vector and start at first (+12) or last (+16). The model
	/// vector uses the same offsets as the option vector.
	/// </summary>
	internal static unsafe std.PhoneModelInformationIterator* PhoneModelBeginIterator(std.PhoneModelInformationVector* e, std.PhoneModelInformationIterator* p)
	{
		InitPhoneModelIterator(p, *(CPhoneModelInformation***)((byte*)e + 12), (std._Container_base_aux*)e);
		return p;
	}

	internal static unsafe std.PhoneModelInformationIterator* PhoneModelEndIterator(std.PhoneModelInformationVector* e, std.PhoneModelInformationIterator* p)
	{
		InitPhoneModelIterator(p, *(CPhoneModelInformation***)((byte*)e + 16), (std._Container_base_aux*)e);
		return p;
	}

	/// <summary>
	/// Size is last minus first, counted in slots, which is 0 when both are null.
	/// </summary>
	internal static unsafe uint GetPhoneModelListSize(std.PhoneModelInformationVector* e)
	{
		CPhoneModelInformation** first = *(CPhoneModelInformation***)((byte*)e + 12);
		CPhoneModelInformation** last = *(CPhoneModelInformation***)((byte*)e + 16);
		return (uint)(last - first);
	}

	/// <summary>
	/// Dereferences through the checked DereferencePhoneModelPointer, so an invalid iterator or one
	/// at the end position fails.
	/// </summary>
	internal static unsafe CPhoneModelInformation** DereferencePhoneModelIterator(std.PhoneModelInformationIterator* e)
	{
		return DereferencePhoneModelPointer((std.PhoneModelInformationConstIterator*)e);
	}

	internal static unsafe std.PhoneModelInformationIterator* IncrementPhoneModelIterator(std.PhoneModelInformationIterator* e)
	{
		IncrementPhoneModelPointer((std.PhoneModelInformationConstIterator*)e);
		return e;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PhoneModelIteratorNotEqual(std.PhoneModelInformationConstIterator* e, std.PhoneModelInformationConstIterator* _Right)
	{
		return !PhoneModelPointerNotEqual(e, _Right);
	}

	/// <summary>
	/// Disposes the holder by passing it to DisposePhoneModelVectorBase as the vector base.
	/// </summary>
	internal static unsafe void ResetPhoneModelVector(std.PhoneModelInformationVectorHolder* e)
	{
		DisposePhoneModelVectorBase((std.PhoneModelInformationVectorBase*)e);
	}

	/// <summary>
	/// Capacity is end-of-storage (+20) minus first, and a null first returns 0.
	/// </summary>
	internal static unsafe uint GetPhoneModelCapacity(std.PhoneModelInformationVector* e)
	{
		CPhoneModelInformation** first = *(CPhoneModelInformation***)((byte*)e + 12);
		if (first == null)
		{
			return 0u;
		}
		CPhoneModelInformation** end = *(CPhoneModelInformation***)((byte*)e + 20);
		return (uint)(end - first);
	}

	internal static unsafe std.PhoneModelInformationConstIterator* PhoneModelBeginPointer(std.PhoneModelInformationVector* e, std.PhoneModelInformationConstIterator* p)
	{
		InitPhoneModelPointer(p, *(CPhoneModelInformation***)((byte*)e + 12), (std._Container_base_aux*)e);
		return p;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReservePhoneModelList(std.PhoneModelInformationVector* e, uint _Capacity)
	{
		CPhoneModelInformation*** first = (CPhoneModelInformation***)((byte*)e + 12);
		CPhoneModelInformation*** last = (CPhoneModelInformation***)((byte*)e + 16);
		CPhoneModelInformation*** end = (CPhoneModelInformation***)((byte*)e + 20);
		*first = null;
		*last = null;
		*end = null;
		if (_Capacity == 0u)
		{
			return false;
		}
		// Over-limit requests go to ThrowPhoneModelVectorTooLong instead of allocating. The limit is 1073741823 elements,
		// the same as for options.
		if (GetPhoneModelMaxSize(e) < _Capacity)
		{
			ThrowPhoneModelVectorTooLong();
		}
		else
		{
			*first = AllocatePhoneModelBuffer((PhoneModelInformationAllocator*)((byte*)e + 8), _Capacity);
			*last = *first;
			*end = *first + _Capacity;
		}
		return true;
	}

	/// <summary>
	/// Destroys [first, last), deallocates end - first slots, then nulls all three pointers. A
	/// vector that is already empty skips both calls.
	/// </summary>
	internal static unsafe void ReleasePhoneModelList(std.PhoneModelInformationVector* e)
	{
		CPhoneModelInformation*** first = (CPhoneModelInformation***)((byte*)e + 12);
		CPhoneModelInformation*** last = (CPhoneModelInformation***)((byte*)e + 16);
		CPhoneModelInformation*** end = (CPhoneModelInformation***)((byte*)e + 20);
		if (*first != null)
		{
			DestroyPhoneModelRange(e, *first, *last);
			DeallocatePhoneModelBuffer((PhoneModelInformationAllocator*)((byte*)e + 8), *first, (uint)(*end - *first));
		}
		*first = null;
		*last = null;
		*end = null;
	}

	/// <summary>
	/// Fills _Count raw slots with *_Val through the allocator at +8 and returns _Ptr + _Count.
	/// </summary>
	internal static unsafe CPhoneModelInformation** UninitCopyPhoneModels(std.PhoneModelInformationVector* e, CPhoneModelInformation** _Ptr, uint _Count, CPhoneModelInformation** _Val)
	{
		UninitializedFillPhoneModels(_Ptr, _Count, _Val, (PhoneModelInformationAllocator*)((byte*)e + 8));
		return _Ptr + _Count;
	}

	internal static unsafe PhoneModelInformationAllocator* GetPhoneModelAllocator(PhoneModelInformationAllocator* e)
	{
		return e;
	}

	[SpecialName]
	internal static unsafe PhoneModelInformationAllocator* SetPhoneModelAllocator(PhoneModelInformationAllocator* e, PhoneModelInformationAllocator* p)
	{
		return e;
	}

	internal static unsafe std.PhoneModelInformationIterator* InitPhoneModelIterator(std.PhoneModelInformationIterator* e, CPhoneModelInformation** _Ptr, std._Container_base_aux* _Pvector)
	{
		InitPhoneModelPointer((std.PhoneModelInformationConstIterator*)e, _Ptr, _Pvector);
		return e;
	}

	/// <summary>
	/// Requires a valid iterator whose slot lies before the container's last pointer (+16) before
	/// returning that slot.
	/// </summary>
	internal static unsafe CPhoneModelInformation** DereferencePhoneModelPointer(std.PhoneModelInformationConstIterator* e)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)e))
		{
			_invalid_parameter_noinfo();
		}
		CPhoneModelInformation** current = *(CPhoneModelInformation***)((byte*)e + 4);
		CPhoneModelInformation** last = *(CPhoneModelInformation***)((byte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 16);
		if (current >= last)
		{
			_invalid_parameter_noinfo();
		}
		return *(CPhoneModelInformation***)((byte*)e + 4);
	}

	/// <summary>
	/// Advances one slot after the same checks, so advancing from the end position reaches
	/// _invalid_parameter_noinfo.
	/// </summary>
	internal static unsafe std.PhoneModelInformationConstIterator* IncrementPhoneModelPointer(std.PhoneModelInformationConstIterator* e)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)e))
		{
			_invalid_parameter_noinfo();
		}
		CPhoneModelInformation*** current = (CPhoneModelInformation***)((byte*)e + 4);
		CPhoneModelInformation** last = *(CPhoneModelInformation***)((byte*)GetIteratorContainer((std._Iterator_base_aux*)e) + 16);
		if (*current >= last)
		{
			_invalid_parameter_noinfo();
		}
		*current = *current + 1;
		return e;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PhoneModelPointerNotEqual(std.PhoneModelInformationConstIterator* e, std.PhoneModelInformationConstIterator* _Right)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)e) || !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return *(CPhoneModelInformation***)((byte*)e + 4) == *(CPhoneModelInformation***)((byte*)_Right + 4);
	}

	/// <summary>
	/// The limit comes from the allocator at +8, which returns 1073741823.
	/// </summary>
	internal static unsafe uint GetPhoneModelMaxSize(std.PhoneModelInformationVector* e)
	{
		return GetPhoneModelMaxAllocCount((PhoneModelInformationAllocator*)((byte*)e + 8));
	}

	/// <summary>
	/// Passes the range to DeallocateRange with the vector's allocator. ReleasePhoneModelList calls
	/// this before freeing the buffer.
	/// </summary>
	internal static unsafe void DestroyPhoneModelRange(std.PhoneModelInformationVector* e, CPhoneModelInformation** _First, CPhoneModelInformation** _Last)
	{
		DeallocateRange(_First, _Last, (PhoneModelInformationAllocator*)((byte*)e + 8));
	}

	/// <summary>
	/// Frees the buffer with delete on its first slot.
	/// </summary>
	internal static unsafe void DeallocatePhoneModelBuffer(PhoneModelInformationAllocator* e, CPhoneModelInformation** _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Allocates _Count slots through AllocatePhoneModelPointers.
	/// </summary>
	internal static unsafe CPhoneModelInformation** AllocatePhoneModelBuffer(PhoneModelInformationAllocator* e, uint _Count)
	{
		return AllocatePhoneModelPointers(_Count, null);
	}

	/// <summary>
	/// Binds the iterator only if the container is non-null and _Ptr lies in [first, last]. It
	/// binds before storing the slot, so later checks through GetIteratorContainer see this vector.
	/// </summary>
	internal static unsafe std.PhoneModelInformationConstIterator* InitPhoneModelPointer(std.PhoneModelInformationConstIterator* e, CPhoneModelInformation** _Ptr, std._Container_base_aux* _Pvector)
	{
		ResetPhoneModelIteratorBase((std.PhoneModelInformationRanitBase*)e);
		if (_Pvector == null
			|| *(CPhoneModelInformation***)((byte*)_Pvector + 12) > _Ptr
			|| !(_Ptr <= *(CPhoneModelInformation***)((byte*)_Pvector + 16)))
		{
			_invalid_parameter_noinfo();
		}
		BindIteratorToContainer((std._Iterator_base_aux*)e, _Pvector);
		*(CPhoneModelInformation***)((byte*)e + 4) = _Ptr;
		return e;
	}

	/// <summary>
	/// Checks the target against [first, last] of the bound container before moving. For example,
	/// an offset that would land one past last fails.
	/// </summary>
	internal static unsafe std.PhoneModelInformationConstIterator* OffsetPhoneModelPointer(std.PhoneModelInformationConstIterator* e, int _Off)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)e))
		{
			_invalid_parameter_noinfo();
		}
		CPhoneModelInformation*** current = (CPhoneModelInformation***)((byte*)e + 4);
		byte* container = (byte*)GetIteratorContainer((std._Iterator_base_aux*)e);
		CPhoneModelInformation** target = *current + _Off;
		if (target > *(CPhoneModelInformation***)(container + 16) || target < *(CPhoneModelInformation***)(container + 12))
		{
			_invalid_parameter_noinfo();
		}
		*current = *current + _Off;
		return e;
	}

	/// <summary>
	/// Returns the signed difference of the two slots in elements, after the same validity and
	/// base-level IteratorEquals checks used for comparison.
	/// </summary>
	internal static unsafe int PhoneModelPointerDifference(std.PhoneModelInformationConstIterator* e, std.PhoneModelInformationConstIterator* _Right)
	{
		if (!IteratorIsValid((std._Iterator_base_aux*)e) || !IteratorEquals((std._Iterator_base_aux*)e, (std._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}
		return (int)(*(CPhoneModelInformation***)((byte*)e + 4) - *(CPhoneModelInformation***)((byte*)_Right + 4));
	}

	/// <summary>
	/// Resets the iterator base through ResetPhoneModelIteratorCore and InitIteratorBase.
	/// </summary>
	internal static unsafe std.PhoneModelInformationRanitBase* ResetPhoneModelIteratorBase(std.PhoneModelInformationRanitBase* e)
	{
		ResetPhoneModelIteratorCore((std.PhoneModelInformationIteratorCore*)e);
		return e;
	}

	internal static unsafe std.PhoneModelInformationIteratorCore* ResetPhoneModelIteratorCore(std.PhoneModelInformationIteratorCore* e)
	{
		InitIteratorBase((std._Iterator_base_aux*)e);
		return e;
	}

	/// <summary>
	/// Returns the fixed count 1073741823, since the condition always picks it over 1.
	/// </summary>
	internal static unsafe uint GetPhoneModelMaxAllocCount(PhoneModelInformationAllocator* e)
	{
		uint count = 1073741823u;
		return 0u < count ? count : 1u;
	}

	/// <summary>
	/// Applies the checked OffsetPhoneModelPointer to the mutable iterator.
	/// </summary>
	internal static unsafe std.PhoneModelInformationIterator* OffsetPhoneModelIterator(std.PhoneModelInformationIterator* e, int _Off)
	{
		OffsetPhoneModelPointer((std.PhoneModelInformationConstIterator*)e, _Off);
		return e;
	}

	/// <summary>
	/// Moves [_First, _Last) into raw slots at _Ptr through UninitializedMovePhoneModels with the
	/// vector's allocator.
	/// </summary>
	internal static unsafe CPhoneModelInformation** MovePhoneModelsToPosition(std.PhoneModelInformationVector* e, CPhoneModelInformation** _First, CPhoneModelInformation** _Last, CPhoneModelInformation** _Ptr)
	{
		return UninitializedMovePhoneModels(_First, _Last, _Ptr, (PhoneModelInformationAllocator*)((byte*)e + 8));
	}

	internal static unsafe AllocatorTag* PhoneModelForwardAllocatorTag(AllocatorTag* e, PhoneModelInformationAllocator* p)
	{
		return e;
	}

	/// <summary>
	/// Unwraps the slot pointer at *_It by passing an unchanged-base tag to DereferenceIterator.
	/// </summary>
	internal static unsafe CPhoneModelInformation** GetUncheckedPhoneModelIterator(CPhoneModelInformation*** _It)
	{
		std._Unchanged_checked_iterator_base_type_tag tag = default(std._Unchanged_checked_iterator_base_type_tag);
		return DereferenceIterator(_It, tag);
	}
}
