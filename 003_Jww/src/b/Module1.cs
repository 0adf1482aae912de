/*
 * Gathers low-level helpers that work directly on 32-bit native memory layouts, reading and
 * writing fields at fixed byte offsets through raw pointers. They cover GDI imports, MFC-style
 * array, list and archive helpers, an Adler-32 checksum, and parts of a zlib-style deflate encoder
 * driven by one internal_state block. They also hold module start-up and shut-down bookkeeping
 * built on fixed-address statics, GCHandle-backed message slots, a reference count and interlocked
 * guards. The handle slot must be allocated before any message is set or read, and each
 * EnsureManagedObject needs a matching ReleaseManagedObject. The exit lists are set up only after
 * AcquireManagedObject succeeds.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;

namespace b {
	internal partial class Module1 {
		/// <summary>
		/// Each static below is pinned at a fixed address so native code can hold a pointer to it;
		/// ExitGuard is set only through Interlocked.Exchange, which lets the unload path run at
		/// most once per domain.
		/// </summary>
		[FixedAddressValueType]
		internal static int ExitGuard;
		[FixedAddressValueType]
		internal static Progress.State AppDomainProgress;
		[FixedAddressValueType]
		internal static bool ShutdownPending;
		[FixedAddressValueType]
		internal static Progress.State ProcessProgress;
		[FixedAddressValueType]
		internal static int ExitHandlerRegistered;
		[FixedAddressValueType]
		internal static Progress.State ThreadProgress;
		[FixedAddressValueType]
		internal static Progress.State ModuleProgress;
		[FixedAddressValueType]
		internal static uint __exit_list_size_app_domain;
		/// <summary>
		/// The begin and end pointers of the per-domain exit list are stored encoded by
		/// _encode_pointer, so they are not usable addresses until decoded.
		/// </summary>
		[FixedAddressValueType]
		internal static unsafe delegate*<void>* __onexitbegin_app_domain;
		[FixedAddressValueType]
		internal static unsafe delegate*<void>* __onexitend_app_domain;
		/// <summary>
		/// Raw GCHandle value for the shared managed object; null means none has been stored, and
		/// GetManagedObject checks for that.
		/// </summary>
		[FixedAddressValueType]
		internal static unsafe void* ManagedObjectHandle;
		/// <summary>
		/// Counts EnsureManagedObject calls not yet matched by ReleaseManagedObject; it is reset to
		/// 0 whenever a new object is stored.
		/// </summary>
		[FixedAddressValueType]
		internal static int InitRefCount;

		/// <summary>
		/// Direct GDI imports; the HandleRef arguments keep the owning managed wrapper alive for
		/// the duration of each call.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int GetDeviceCaps(HandleRef hDC, int nIndex);

		[DllImport("gdi32.dll", EntryPoint = "DeleteObject", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
		public static extern uint DeleteObject(HandleRef hObject);

		[DllImport("gdi32.dll", EntryPoint = "SetTextColor", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
		public static extern uint SetTextColor(HandleRef hDC, uint crColor);

		/// <summary>
		/// Maps a failed HRESULT to an exception: the one value checked here raises the memory
		/// exception, and every other value goes to AfxThrowOleException.
		/// </summary>
		internal static void ThrowIfOleFailed(int hr) {
			if (hr == -2147024882) {
				AfxThrowMemoryException();
			}
			AfxThrowOleException(hr);
		}

		internal static bool IsNullObject(object pObj) {
			return pObj == null;
		}

		/// <summary>
		/// Computes the Adler-32 checksum: sum is the running byte total, total is the running
		/// total of sums, and each is reduced modulo 65521. A null buffer returns the initial value
		/// 1, and len 0 returns the input unchanged. Example: starting from 1, the byte 'a' (97)
		/// gives sum 98 and total 98, so the result is 0x00620062.
		/// </summary>
		internal unsafe static uint ComputeAdler32(uint adler, byte* buf, uint len) {
			if (buf == null) {
				return 1u;
			}
			uint sum = adler & 0xffff;
			uint total = adler >> 16;
			if (len <= 0u) {
				return (total << 16) | sum;
			}
			do {
				int count;
				// Input is handled in runs of at most 5552 bytes, the longest run whose sums
				// cannot overflow 32 bits before the modulo reduction.
				if (len < 5552u) {
					count = (int)len;
				} else {
					count = 5552;
				}
				int remaining = count;
				len -= (uint)count;
				// The unrolled loop takes 16 bytes per pass; remaining keeps the leftover, for
				// example a 37-byte run gives 2 blocks plus 5 single bytes.
				if (count >= 16) {
					uint blocks = (uint)(count >> 4);
					remaining = count - (int)blocks * 16;
					do {
						sum += *buf;
						total += sum;
						sum += buf[1];
						total += sum;
						sum += buf[2];
						total += sum;
						sum += buf[3];
						total += sum;
						sum += buf[4];
						total += sum;
						sum += buf[5];
						total += sum;
						sum += buf[6];
						total += sum;
						sum += buf[7];
						total += sum;
						sum += buf[8];
						total += sum;
						sum += buf[9];
						total += sum;
						sum += buf[10];
						total += sum;
						sum += buf[11];
						total += sum;
						sum += buf[12];
						total += sum;
						sum += buf[13];
						total += sum;
						sum += buf[14];
						total += sum;
						sum += buf[15];
						total += sum;
						buf += 16;
					} while (--blocks > 0u);
				}
				if (remaining != 0) {
					do {
						sum += *buf;
						buf = buf + 1;
						total += sum;
					} while (--remaining != 0);
				}
				sum %= 65521u;
				total %= 65521u;
			} while (len > 0u);
			return (total << 16) | sum;
		}

		internal unsafe static int GetTime32(int* _Time) {
			return _time32(_Time);
		}

		internal unsafe static void @delete(void* pointer, void* place) {
		}

		internal unsafe static int GetTime32Copy(int* _Time) {
			return _time32(_Time);
		}

		/// <summary>
		/// Copies through memcpy_s; results 0 and 80 return quietly, and every other result ends in
		/// an exception thrown from one of the branches below.
		/// </summary>
		internal unsafe static void CopyMemorySafe(void* _S1, uint _S1max, void* _S2, uint _N) {
			int result = memcpy_s(_S1, _S1max, _S2, _N);
			switch (result) {
			case 0:
			case 80:
				return;
			case 12:
				AfxThrowMemoryException();
				AfxThrowInvalidArgException();
				AfxThrowInvalidArgException();
				return;
			case 22:
			case 34:
				AfxThrowInvalidArgException();
				AfxThrowInvalidArgException();
				return;
			default:
				AfxThrowInvalidArgException();
				return;
			}
		}

		/// <summary>
		/// The embedded native value begins 4 bytes into the object, so the release goes to that
		/// address rather than to the object itself.
		/// </summary>
		internal unsafe static void ReleaseBinaryBuffer(CVelleniaBinary* binary) {
			ReleaseNativeValue((ATL.NativeValue*)((byte*)binary + 4));
		}

		internal unsafe static ATL.NativeValue* GetInetDbBuffer(CVelleniaInetDB2* db) {
			return (ATL.NativeValue*)((byte*)db + 1136);
		}

		/// <summary>
		/// Copies the first 128 bytes of the object into the caller's buffer as 32 four-byte words;
		/// the destination must have room for all of them.
		/// </summary>
		internal unsafe static void CopyDesHeader(CVelleniaDes* des, uint* into) {
			uint* source = (uint*)des;
			uint* end = (uint*)((byte*)des + 128);
			if (source < end) {
				do {
					*into = *source;
					into++;
					source++;
				} while (source < end);
			}
		}

		/// <summary>
		/// The array layout is: element block pointer at +4 and element count at +8. Each slot
		/// holds a 4-byte pointer that is destroyed before the block is freed. The fields at +8 and
		/// +12 are zeroed even when there was no block, so an already-empty array ends in the same
		/// state.
		/// </summary>
		internal unsafe static void ClearCyArray(cy* array) {
			int* data = (int*)((byte*)array + 4);
			if (*data != 0) {
				int index = 0;
				int* count = (int*)((byte*)array + 8);
				if (0 < *count) {
					do {
						DestroyInetDbData((N_MSOINETDB2.CVelleniaInetDb2Data*)(index * 4 + *data));
						index++;
					} while (index < *count);
				}
				FreeBlock((void*)*data);
				*data = 0;
			}
			*(int*)((byte*)array + 12) = 0;
			*(int*)((byte*)array + 8) = 0;
		}

		/// <summary>
		/// Same teardown as ClearCyArray, except that each 4-byte slot is released as a native
		/// value instead of being destroyed as an object.
		/// </summary>
		internal unsafe static void ClearDbArray(db* array) {
			if (*(int*)((byte*)array + 4) != 0) {
				int index = 0;
				if (0 < *(int*)((byte*)array + 8)) {
					do {
						ReleaseNativeValue((ATL.NativeValue*)(index * 4 + *(int*)((byte*)array + 4)));
						index++;
					} while (index < *(int*)((byte*)array + 8));
				}
				FreeBlock((void*)*(int*)((byte*)array + 4));
				*(int*)((byte*)array + 4) = 0;
			}
			*(int*)((byte*)array + 12) = 0;
			*(int*)((byte*)array + 8) = 0;
		}

		/// <summary>
		/// Looks up (or creates, depending on LookupAssocValue) the value slot for key and assigns
		/// newValue into it.
		/// </summary>
		internal unsafe static void SetAssocValue(dc* map, ATL.NativeValue* key, ATL.NativeValue* newValue) {
			AssignNativeValue(LookupAssocValue(map, key), newValue);
		}

		/// <summary>
		/// Bit 1 of the archive flags at +24 chooses the direction: when clear, the current count
		/// is written; when set, the count is read and the array is resized before its raw element
		/// bytes are read into it.
		/// </summary>
		internal unsafe static void SerializeCo(co* array, CArchive* s) {
			if ((*(int*)((byte*)s + 24) & 1) == 0) {
				WriteArchiveCount(s, (uint)*(int*)((byte*)array + 8));
			} else {
				uint count = ReadArchiveCount(s);
				SetCoSize(array, (int)count, -1);
			}
			SerializeElements(s, (App.ա.ɐ*)*(int*)((byte*)array + 4), *(int*)((byte*)array + 8));
		}

		internal unsafe static void ReleaseAssocKey(da.CAssoc* assoc) {
			ReleaseNativeValue((ATL.NativeValue*)assoc);
		}

		/// <summary>
		/// Writes or reads nCount fixed 40-byte elements as raw bytes. A null buffer with a
		/// non-zero count throws before any I/O.
		/// </summary>
		internal unsafe static void SerializeElements(CArchive* ar, App.ա.ɐ* pElements, int nCount) {
			if (nCount != 0 && pElements == null) {
				AfxThrowInvalidArgException();
			}
			uint remaining = (uint)nCount;
			App.ա.ɐ* current = pElements;
			if ((*(int*)((byte*)ar + 24) & 1) == 0) {
				if (remaining > 0u) {
					do {
						uint chunk;
						// Chunks are capped at 53687091 elements, so 53687091 × 40 = 2147483640
						// bytes still fits in a signed 32-bit size.
						if (remaining < 53687091u) {
							chunk = remaining;
						} else {
							chunk = 53687091u;
						}
						uint size = chunk * 40u;
						WriteArchive(ar, current, size);
						remaining -= chunk;
						current = (App.ա.ɐ*)((byte*)current + size);
					} while (remaining > 0u);
				}
			} else {
				if (remaining > 0u) {
					do {
						uint chunk;
						if (remaining < 53687091u) {
							chunk = remaining;
						} else {
							chunk = 53687091u;
						}
						uint size = chunk * 40u;
						// A short read means the archive ended early, so it raises an archive
						// exception instead of leaving part of the elements unfilled.
						if (ReadArchive(ar, current, size) != size) {
							AfxThrowArchiveException(3, null);
							return;
						}
						remaining -= chunk;
						current = (App.ա.ɐ*)((byte*)current + size);
					} while (remaining > 0u);
				}
			}
		}

		/// <summary>
		/// Returns 1 when the node count at +12 is zero, otherwise 0; the head node pointer sits at
		/// +4.
		/// </summary>
		internal unsafe static int IsListEmpty(CObList* list) {
			return *(int*)((byte*)list + 12) == 0 ? 1 : 0;
		}

		internal unsafe static __POSITION* GetListHeadPosition(CObList* list) {
			return (__POSITION*)*(int*)((byte*)list + 4);
		}

		internal static bool IsNullReference(object value) {
			return value == null;
		}

		/// <summary>
		/// Walks a CObList-style node chain: the node's first word is the next-node pointer, and
		/// the data pointer sits at +8. The caller's position advances to the next node (null at
		/// the end), and the return value is the address of the current data slot. Passing a null
		/// position throws.
		/// </summary>
		internal unsafe static g.CData** GetNextData(eb* list, __POSITION** rPosition) {
			CObList.CNode* node = (CObList.CNode*)*(int*)rPosition;
			if (node == null) {
				AfxThrowInvalidArgException();
			}
			*(int*)rPosition = *(int*)node;
			return (g.CData**)((byte*)node + 8);
		}

		internal unsafe static g.CDataList** GetNextDataList(ed* list, __POSITION** rPosition) {
			CObList.CNode* node = (CObList.CNode*)*(int*)rPosition;
			if (node == null) {
				AfxThrowInvalidArgException();
			}
			*(int*)rPosition = *(int*)node;
			return (g.CDataList**)((byte*)node + 8);
		}

		internal unsafe static int GetBitmapCount(ee* array) {
			return *(int*)((byte*)array + 8);
		}

		internal unsafe static int IsBitmapListEmpty(ee* array) {
			return *(int*)((byte*)array + 8) == 0 ? 1 : 0;
		}

		/// <summary>
		/// Returns the address of the 4-byte slot at nIndex; any index outside 0..count-1 throws
		/// instead of returning.
		/// </summary>
		internal unsafe static g.CDataBitmapBuffer** GetBitmapBufferAt(ee* array, int nIndex) {
			if (nIndex >= 0 && nIndex < *(int*)((byte*)array + 8)) {
				return (g.CDataBitmapBuffer**)(nIndex * 4 + *(int*)((byte*)array + 4));
			}
			AfxThrowInvalidArgException();
			return null;
		}

		/// <summary>
		/// Clears all 64 bits of the time value and returns the same pointer so the call can be
		/// chained.
		/// </summary>
		internal unsafe static ATL.CTime* ZeroTime(ATL.CTime* time) {
			*(long*)time = 0L;
			return time;
		}

		/// <summary>
		/// Each InitRuntimeClass method passes one runtime-class descriptor to AfxClassInit; they
		/// differ only in which descriptor is fetched.
		/// </summary>
		internal unsafe static void InitRuntimeClassCObject() {
			AfxClassInit(GetRuntimeClassCObject());
		}

		internal unsafe static void InitRuntimeClassCArchive() {
			AfxClassInit(GetRuntimeClassCArchive());
		}

		internal unsafe static void InitRuntimeClassCObList() {
			AfxClassInit(GetRuntimeClassCObList());
		}

		internal unsafe static void InitRuntimeClassCRuntime() {
			AfxClassInit(GetRuntimeClassCRuntime());
		}

		internal unsafe static void InitRuntimeClassCData() {
			AfxClassInit(GetRuntimeClassCData());
		}

		internal unsafe static void InitRuntimeClassCDataList() {
			AfxClassInit(GetRuntimeClassCDataList());
		}

		internal unsafe static void InitRuntimeClassCDataBitmap() {
			AfxClassInit(GetRuntimeClassCDataBitmap());
		}

		internal unsafe static void InitRuntimeClassCDataSen() {
			AfxClassInit(GetRuntimeClassCDataSen());
		}

		internal unsafe static void InitRuntimeClassCTime() {
			AfxClassInit(GetRuntimeClassCTime());
		}

		internal unsafe static bool StringEquals(ATL.cn* str1, char* psz2) {
			return CompareNativeString(str1, psz2) == 0;
		}

		internal unsafe static g.CData* GetFirstData(eb* list) {
			return (g.CData*)GetListHead((CObList*)list);
		}

		internal unsafe static g.CDataList* GetFirstDataList(ed* list) {
			return (g.CDataList*)GetListHead((CObList*)list);
		}

		/// <summary>
		/// Frees the pointer block without touching the elements it points to, then zeroes the
		/// fields at +8 and +12 just as ClearCyArray does.
		/// </summary>
		internal unsafe static void ResetBitmapArray(ee* array) {
			uint data = (uint)*(int*)((byte*)array + 4);
			if (data != 0u) {
				FreeBlock((void*)data);
				*(int*)((byte*)array + 4) = 0;
			}
			*(int*)((byte*)array + 12) = 0;
			*(int*)((byte*)array + 8) = 0;
		}

		/// <summary>
		/// Same load/store split as SerializeCo: on load, the count read from the archive resizes
		/// the array before the pointers are filled in.
		/// </summary>
		internal unsafe static void SerializeBitmapArray(ee* array, CArchive* s) {
			if ((*(int*)((byte*)s + 24) & 1) == 0) {
				WriteArchiveCount(s, (uint)*(int*)((byte*)array + 8));
			} else {
				uint count = ReadArchiveCount(s);
				SetBitmapArraySize(array, (int)count, -1);
			}
			SerializeBitmapBuffers(s, (g.CDataBitmapBuffer**)*(int*)((byte*)array + 4), *(int*)((byte*)array + 8));
		}

		/// <summary>
		/// Transfers the raw 4-byte pointer values themselves, not the objects they point to, in
		/// chunks capped at 536870911 entries so each byte count (at most 2147483644) fits in 32
		/// bits.
		/// </summary>
		internal unsafe static void SerializeBitmapBuffers(CArchive* ar, g.CDataBitmapBuffer** pElements, int nCount) {
			if (nCount != 0 && pElements == null) {
				AfxThrowInvalidArgException();
			}
			uint remaining = (uint)nCount;
			g.CDataBitmapBuffer** current = pElements;
			if ((*(int*)((byte*)ar + 24) & 1) == 0) {
				if (remaining > 0u) {
					do {
						uint chunk;
						if (remaining < 536870911u) {
							chunk = remaining;
						} else {
							chunk = 536870911u;
						}
						WriteArchive(ar, current, chunk * 4u);
						remaining -= chunk;
						current = (g.CDataBitmapBuffer**)((byte*)current + chunk * 4u);
					} while (remaining > 0u);
				}
			} else {
				if (remaining > 0u) {
					do {
						uint chunk;
						if (remaining < 536870911u) {
							chunk = remaining;
						} else {
							chunk = 536870911u;
						}
						uint size = chunk * 4u;
						if (ReadArchive(ar, current, size) != size) {
							AfxThrowArchiveException(3, null);
							return;
						}
						remaining -= chunk;
						current = (g.CDataBitmapBuffer**)((byte*)current + chunk * 4u);
					} while (remaining > 0u);
				}
			}
		}

		internal unsafe static int GetTime32Alt(int* _Time) {
			return _time32(_Time);
		}

		/// <summary>
		/// Resets the frequencies of the literal/length (286), distance (30) and bit-length (19)
		/// trees for a new deflate block. Each tree entry is 4 bytes, so the pointers step two
		/// shorts per entry. Entry 256 of the literal tree sits at 144 + 256 × 4 = 1168 and gets
		/// frequency 1, because every block ends with that symbol. The four counters that follow
		/// are cleared for the new block.
		/// </summary>
		internal unsafe static void InitDeflateTrees(internal_state* s) {
			short* literalTree = (short*)((byte*)s + 144);
			uint literalCount = 286u;
			do {
				*literalTree = 0;
				literalTree += 2;
				literalCount--;
			} while (literalCount > 0u);
			short* distanceTree = (short*)((byte*)s + 2436);
			uint distanceCount = 30u;
			do {
				*distanceTree = 0;
				distanceTree += 2;
				distanceCount--;
			} while (distanceCount > 0u);
			short* bitLengthTree = (short*)((byte*)s + 2680);
			uint bitLengthCount = 19u;
			do {
				*bitLengthTree = 0;
				bitLengthTree += 2;
				bitLengthCount--;
			} while (bitLengthCount > 0u);
			*(short*)((byte*)s + 1168) = 1;
			*(int*)((byte*)s + 5800) = 0;
			*(int*)((byte*)s + 5796) = 0;
			*(int*)((byte*)s + 5804) = 0;
			*(int*)((byte*)s + 5788) = 0;
		}

		/// <summary>
		/// Restores the heap property from position k downward. Nodes are ordered by tree
		/// frequency, and ties go to the smaller depth. The heap array starts at +2904, its length
		/// is at +5196 and node depths are at +5204. Children of k sit at 2k and 2k+1, so this is a
		/// 1-based heap.
		/// </summary>
		internal unsafe static void PushHeapDown(internal_state* s, ct_data* tree, int k) {
			int* heap = (int*)((byte*)s + 2904);
			byte* depth = (byte*)s + 5204;
			int value = heap[k];
			int child = k << 1;
			int heapLength = *(int*)((byte*)s + 5196);
			if (child <= heapLength) {
				ushort* valueFrequency = (ushort*)((byte*)tree + value * 4);
				do {
					if (child < heapLength) {
						int right = heap[child + 1];
						int left = heap[child];
						ushort rightFrequency = *(ushort*)((byte*)tree + right * 4);
						ushort leftFrequency = *(ushort*)((byte*)tree + left * 4);
						// Chooses the smaller of the two children so that the moved node can only
						// be swapped with a child it is allowed to sit above.
						if (rightFrequency < leftFrequency || (rightFrequency == leftFrequency && depth[right] <= depth[left])) {
							child++;
						}
					}
					int smallest = heap[child];
					ushort smallestFrequency = *(ushort*)((byte*)tree + smallest * 4);
					if (*valueFrequency < smallestFrequency || (*valueFrequency == smallestFrequency && depth[value] <= depth[smallest])) {
						break;
					}
					heap[k] = smallest;
					k = child;
					child = child * 2;
					heapLength = *(int*)((byte*)s + 5196);
				} while (child <= heapLength);
			}
			heap[k] = value;
		}

		/// <summary>
		/// Counts how the code lengths of tree would be run-length coded, adding into the
		/// bit-length tree frequencies. Indices 32, 34 and 36 are the frequency fields of repeat
		/// codes 16, 17 and 18, since each entry is a frequency/length pair.
		/// </summary>
		internal unsafe static void ScanTreeCodes(internal_state* s, ct_data* tree, int max_code) {
			ushort* bitLengthTree = (ushort*)((byte*)s + 2680);
			int prevLength = -1;
			int nextLength = *(ushort*)((byte*)tree + 2);
			int count = 0;
			int maxCount = 7;
			int minCount = 4;
			if (nextLength == 0) {
				maxCount = 138;
				minCount = 3;
			}
			*(short*)((byte*)tree + max_code * 4 + 6) = -1;
			if (0 <= max_code) {
				ushort* next = (ushort*)((byte*)tree + 6);
				int remaining = max_code + 1;
				do {
					int currentLength = nextLength;
					nextLength = *next;
					count++;
					// A run closes when it reaches maxCount or the length changes. Short runs
					// count each length once, repeated non-zero lengths use code 16, and zero runs
					// use code 17 (3 to 10) or code 18 (11 to 138).
					if (count >= maxCount || currentLength != nextLength) {
						if (count < minCount) {
							bitLengthTree[currentLength * 2] = (ushort)(bitLengthTree[currentLength * 2] + count);
						} else if (currentLength != 0) {
							if (currentLength != prevLength) {
								bitLengthTree[currentLength * 2] = (ushort)(bitLengthTree[currentLength * 2] + 1);
							}
							bitLengthTree[32] = (ushort)(bitLengthTree[32] + 1);
						} else if (count <= 10) {
							bitLengthTree[34] = (ushort)(bitLengthTree[34] + 1);
						} else {
							bitLengthTree[36] = (ushort)(bitLengthTree[36] + 1);
						}
						count = 0;
						prevLength = currentLength;
						// Limits for the next run: zero lengths allow up to 138, a repeat of the
						// same non-zero length allows 3 to 6, and a new length needs 4 so one copy
						// can be sent first.
						if (nextLength == 0) {
							maxCount = 138;
							minCount = 3;
						} else if (currentLength == nextLength) {
							maxCount = 6;
							minCount = 3;
						} else {
							maxCount = 7;
							minCount = 4;
						}
					}
					next += 2;
					remaining--;
				} while (remaining != 0);
			}
		}

		/// <summary>
		/// Emits the same run-length coding that ScanTreeCodes counted, so it must run with the
		/// bit-length codes built from those counts. Example: five lengths of 8 after a different
		/// length send code 8 once, then code 16 with 5 - 1 - 3 = 1 in 2 bits.
		/// </summary>
		internal unsafe static void SendTreeCodes(internal_state* s, ct_data* tree, int max_code) {
			ushort* bitLengthTree = (ushort*)((byte*)s + 2680);
			int prevLength = -1;
			int nextLength = *(ushort*)((byte*)tree + 2);
			int count = 0;
			int maxCount = 7;
			int minCount = 4;
			if (nextLength == 0) {
				maxCount = 138;
				minCount = 3;
			}
			if (0 <= max_code) {
				ushort* next = (ushort*)((byte*)tree + 6);
				int remaining = max_code + 1;
				do {
					int currentLength = nextLength;
					nextLength = *next;
					count++;
					if (count >= maxCount || currentLength != nextLength) {
						if (count < minCount) {
							do {
								SendBits(s, bitLengthTree[currentLength * 2], bitLengthTree[currentLength * 2 + 1]);
								count--;
							} while (count != 0);
						} else if (currentLength != 0) {
							if (currentLength != prevLength) {
								SendBits(s, bitLengthTree[currentLength * 2], bitLengthTree[currentLength * 2 + 1]);
								count--;
							}
							SendBits(s, bitLengthTree[32], bitLengthTree[33]);
							SendBits(s, count - 3, 2);
						} else if (count <= 10) {
							SendBits(s, bitLengthTree[34], bitLengthTree[35]);
							SendBits(s, count - 3, 3);
						} else {
							SendBits(s, bitLengthTree[36], bitLengthTree[37]);
							SendBits(s, count - 11, 7);
						}
						count = 0;
						prevLength = currentLength;
						if (nextLength == 0) {
							maxCount = 138;
							minCount = 3;
						} else if (currentLength == nextLength) {
							maxCount = 6;
							minCount = 3;
						} else {
							maxCount = 7;
							minCount = 4;
						}
					}
					next += 2;
					remaining--;
				} while (remaining != 0);
			}
		}

		/// <summary>
		/// Follows the hash chain from cur_match and returns the longest match length found, capped
		/// at lookahead; the start of the best match is stored at +108. The chain is cut to a
		/// quarter when the previous match already reached the threshold at +136. It stops at a
		/// match of niceMatch or more, after chainLength steps, or when a candidate falls at or
		/// below limit.
		/// </summary>
		internal unsafe static uint FindLongestMatch(internal_state* s, uint cur_match) {
			uint chainLength = (uint)*(int*)((byte*)s + 120);
			int strStart = *(int*)((byte*)s + 104);
			int windowBase = *(int*)((byte*)s + 52);
			byte* scan = (byte*)(strStart + windowBase);
			int prevLength = *(int*)((byte*)s + 116);
			int bestLength = prevLength;
			int niceMatch = *(int*)((byte*)s + 140);
			uint windowSize = (uint)*(int*)((byte*)s + 40);
			uint limit;
			// limit keeps candidates within the window distance: with windowSize 32768 and
			// strStart 40000, matches at or below 40000 - 32768 + 262 = 7494 are rejected.
			if ((uint)strStart > windowSize - 262u) {
				limit = (uint)strStart - windowSize + 262u;
			} else {
				limit = 0u;
			}
			ushort* prev = (ushort*)*(int*)((byte*)s + 60);
			uint windowMask = (uint)*(int*)((byte*)s + 48);
			byte* strEnd = (byte*)(strStart + windowBase + 258);
			byte scanEnd1 = scan[bestLength - 1];
			byte scanEnd = scan[bestLength];
			if ((uint)prevLength >= (uint)*(int*)((byte*)s + 136)) {
				chainLength >>= 2;
			}
			uint lookahead = (uint)*(int*)((byte*)s + 112);
			if ((uint)niceMatch > lookahead) {
				niceMatch = (int)lookahead;
			}
			do {
				byte* match = (byte*)(windowBase + (int)cur_match);
				// Checks the bytes at bestLength and bestLength-1 first, since a candidate that
				// differs there cannot beat the current best.
				if (match[bestLength] == scanEnd && match[bestLength - 1] == scanEnd1 && *match == *scan) {
					match++;
					if (*match == scan[1]) {
						scan += 2;
						match++;
						do {
							scan++;
							match++;
							if (*scan != *match) {
								break;
							}
							scan++;
							match++;
							if (*scan != *match) {
								break;
							}
							scan++;
							match++;
							if (*scan != *match) {
								break;
							}
							scan++;
							match++;
							if (*scan != *match) {
								break;
							}
							scan++;
							match++;
							if (*scan != *match) {
								break;
							}
							scan++;
							match++;
							if (*scan != *match) {
								break;
							}
							scan++;
							match++;
							if (*scan != *match) {
								break;
							}
							scan++;
							match++;
						} while (*scan == *match && scan < strEnd);
						// scan stops at most 258 bytes past the start, the deflate maximum match
						// length, so length is the number of matching bytes, and scan is reset for
						// the next candidate.
						int length = (int)(scan - strEnd + 258);
						scan = strEnd - 258;
						if (length > bestLength) {
							*(int*)((byte*)s + 108) = (int)cur_match;
							bestLength = length;
							if (length >= niceMatch) {
								break;
							}
							scanEnd1 = scan[length - 1];
							scanEnd = scan[length];
						}
					}
				}
				cur_match = prev[cur_match & windowMask];
				if (cur_match <= limit) {
					break;
				}
				chainLength--;
			} while (chainLength != 0u);
			if ((uint)bestLength <= lookahead) {
				return (uint)bestLength;
			}
			return lookahead;
		}

		/// <summary>
		/// Checks only the single candidate cur_match with no chain walk. It returns 2, meaning no
		/// usable match, when fewer than 3 bytes agree; otherwise it records the match start at
		/// +108 and returns the length capped at lookahead.
		/// </summary>
		internal unsafe static uint FindMatchLength(internal_state* s, uint cur_match) {
			int windowBase = *(int*)((byte*)s + 52);
			int scanStart = windowBase + *(int*)((byte*)s + 104);
			byte* scan = (byte*)scanStart;
			byte* strEnd = (byte*)(scanStart + 258);
			byte* match = (byte*)(windowBase + (int)cur_match);
			if (*match == *scan && match[1] == scan[1]) {
				scan += 2;
				match += 2;
				do {
					scan++;
					match++;
					if (*scan != *match) {
						break;
					}
					scan++;
					match++;
					if (*scan != *match) {
						break;
					}
					scan++;
					match++;
					if (*scan != *match) {
						break;
					}
					scan++;
					match++;
					if (*scan != *match) {
						break;
					}
					scan++;
					match++;
					if (*scan != *match) {
						break;
					}
					scan++;
					match++;
					if (*scan != *match) {
						break;
					}
					scan++;
					match++;
					if (*scan != *match) {
						break;
					}
					scan++;
					match++;
				} while (*scan == *match && scan < strEnd);
				int length = (int)(scan - strEnd + 258);
				if (length < 3) {
					return 2u;
				}
				*(int*)((byte*)s + 108) = (int)cur_match;
				uint lookahead = (uint)*(int*)((byte*)s + 112);
				int result;
				if ((uint)length <= lookahead) {
					result = length;
				} else {
					result = (int)lookahead;
				}
				return (uint)result;
			}
			return 2u;
		}

		/// <summary>
		/// Copies input as stored (uncompressed) blocks. Blocks are at most 65535 bytes, or the
		/// pending buffer size minus 5 if that is smaller. It returns need_more whenever the output
		/// space at +16 of the stream fills, so the caller can drain it and call again.
		/// </summary>
		internal unsafe static block_state DeflateStored(internal_state* s, int flush) {
			uint maxBlockSize = 65535u;
			uint pendingLimit = (uint)(*(int*)((byte*)s + 16) - 5);
			if (65535u > pendingLimit) {
				maxBlockSize = pendingLimit;
			}
			uint blockStart;
			sbyte* buffer;
			while (true) {
				uint lookahead = (uint)*(int*)((byte*)s + 112);
				if (lookahead <= 1u) {
					FillWindow(s);
					lookahead = (uint)*(int*)((byte*)s + 112);
					if (lookahead == 0u) {
						break;
					}
				}
				*(int*)((byte*)s + 104) = *(int*)((byte*)s + 104) + (int)lookahead;
				*(int*)((byte*)s + 112) = 0;
				// A block is emitted once it reaches maxBlockSize, or when strStart is 0 after the
				// addition, which means the 32-bit position wrapped.
				blockStart = (uint)*(int*)((byte*)s + 88);
				uint maxStart = blockStart + maxBlockSize;
				uint strStart = (uint)*(int*)((byte*)s + 104);
				if (strStart == 0u || strStart >= maxStart) {
					*(int*)((byte*)s + 112) = (int)(strStart - maxStart);
					*(int*)((byte*)s + 104) = (int)maxStart;
					if ((int)blockStart >= 0) {
						buffer = (sbyte*)(*(int*)((byte*)s + 52) + (int)blockStart);
					} else {
						buffer = null;
					}
					FlushBlock(s, buffer, maxStart - blockStart, 0);
					*(int*)((byte*)s + 88) = *(int*)((byte*)s + 104);
					FlushPending(*(int*)((byte*)s + 4));
					if (*(int*)(*(int*)((byte*)s + 4) + 16) == 0) {
						return block_state.need_more;
					}
				}
				blockStart = (uint)*(int*)((byte*)s + 88);
				uint length = (uint)*(int*)((byte*)s + 104) - blockStart;
				// Also flushes once the pending data nears the window size minus 262, so
				// FillWindow can slide the window without losing unflushed bytes.
				if (length >= (uint)(*(int*)((byte*)s + 40) - 262)) {
					if ((int)blockStart >= 0) {
						buffer = (sbyte*)(*(int*)((byte*)s + 52) + (int)blockStart);
					} else {
						buffer = null;
					}
					FlushBlock(s, buffer, length, 0);
					*(int*)((byte*)s + 88) = *(int*)((byte*)s + 104);
					FlushPending(*(int*)((byte*)s + 4));
					if (*(int*)(*(int*)((byte*)s + 4) + 16) == 0) {
						return block_state.need_more;
					}
				}
			}
			// Input is used up here; with no flush requested, more input is needed. With flush 4
			// (finish), the final block is marked last.
			if (flush == 0) {
				return block_state.need_more;
			}
			int eof = flush == 4 ? 1 : 0;
			blockStart = (uint)*(int*)((byte*)s + 88);
			if ((int)blockStart >= 0) {
				buffer = (sbyte*)(*(int*)((byte*)s + 52) + (int)blockStart);
			} else {
				buffer = null;
			}
			FlushBlock(s, buffer, (uint)*(int*)((byte*)s + 104) - blockStart, eof);
			*(int*)((byte*)s + 88) = *(int*)((byte*)s + 104);
			FlushPending(*(int*)((byte*)s + 4));
			if (*(int*)(*(int*)((byte*)s + 4) + 16) == 0) {
				return flush == 4 ? block_state.finish_started : block_state.need_more;
			}
			if (flush != 4) {
				return block_state.block_done;
			}
			return block_state.finish_done;
		}

		/// <summary>
		/// Returns true if the DllMain reason is uint.MaxValue, if the vcclrit reason has been set
		/// to anything other than uint.MaxValue, or if the DllMain reason is neither 0 nor 1.
		/// </summary>
		internal static bool IsRuntimeShuttingDown() {
			if (__native_dllmain_reason == uint.MaxValue) {
				return true;
			}
			if (__native_vcclrit_reason != uint.MaxValue) {
				return true;
			}
			return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
		}

		internal unsafe static int KeepAliveCookie(void* cookie) {
			GC.KeepAlive(int.MaxValue);
			return 0;
		}

		/// <summary>
		/// True when per-process data exists but is not initialized, or when native data exists
		/// while native init has not run and the startup state is still uninitialized.
		/// </summary>
		internal static bool ShouldRunExitHandlers() {
			return (HasPerProcessData() && !PerProcessInitialized) || (HasNativeData() && !NativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized);
		}

		internal static void ResetHandlerRegistered() {
			ExitHandlerRegistered = 0;
		}

		internal static void ResetExitGuard() {
			ExitGuard = 0;
		}

		internal static void ResetShutdownPending() {
			ShutdownPending = false;
		}

		internal static void ResetThreadProgress() {
			ThreadProgress = Progress.State.NotStarted;
		}

		internal static void ResetProcessProgress() {
			ProcessProgress = Progress.State.NotStarted;
		}

		internal static void ResetModuleProgress() {
			ModuleProgress = Progress.State.NotStarted;
		}

		internal static void ResetAppDomainProgress() {
			AppDomainProgress = Progress.State.NotStarted;
		}

		/// <summary>
		/// The message is stored first, so a failure reported through this slot during domain
		/// initialization carries text describing this step.
		/// </summary>
		internal unsafe static void ReportAppDomainLoadFailure(LanguageSupport* support) {
			SetHandleMessage((HandleSlot*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
			InitializeDefaultDomain();
		}

		[DebuggerStepThrough]
		internal unsafe static void RegisterUnloadEvents(LanguageSupport* support) {
			SetHandleMessage((HandleSlot*)support, "The C++ module failed to load during registration for the unload events.\n");
			AddUnloadHandler(new EventHandler(OnAppDomainUnload));
		}

		internal static void RunAppExitCallback() {
			_app_exit_callback();
		}

		/// <summary>
		/// Runs the exit callback and clears the init flags; _cexit runs, and the native startup
		/// state is reset, only when native init came from the static path.
		/// </summary>
		internal unsafe static int OnProcessExit(void* cookie) {
			_exit_callback();
			PerProcessInitialized = false;
			if (NativeInitializedFromStatic) {
				_cexit();
				__native_startup_state = __enative_startup_state.__uninitialized;
				NativeInitializedFromStatic = false;
			}
			NativeInitialized = false;
			return 0;
		}

		/// <summary>
		/// The Exchange on ExitGuard means only the first unload event after handlers are
		/// registered does the work. The domain that brings AppDomainCount to zero also
		/// uninitializes the default domain.
		/// </summary>
		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
		[PrePrepareMethod]
		internal static void OnAppDomainUnload(object source, EventArgs arguments) {
			if (ExitHandlerRegistered != 0 && Interlocked.Exchange(ref ExitGuard, 1) == 0) {
				bool lastDomain = Interlocked.Decrement(ref AppDomainCount) == 0;
				_app_exit_callback();
				if (lastDomain) {
					UninitializeDefaultDomain();
				}
			}
		}

		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
		[DebuggerStepThrough]
		internal unsafe static void OnManagedCallbackFailed(LanguageSupport* support, Exception innerException) {
			try {
				bool lastDomain = Interlocked.Decrement(ref AppDomainCount) == 0;
				RunAppExitCallback();
				if (lastDomain) {
					UninitializeDefaultDomain();
				}
			} catch (Exception exception) {
				ThrowNestedLoadException(innerException, exception);
			} catch {
				ThrowNestedLoadException(innerException, null);
			}
		}

		/// <summary>
		/// Setting the message before anything else ensures that any failure reports through the
		/// slot. The count increment sits in a finally block of a constrained region so it cannot
		/// be skipped partway. registered records that it happened, so the catch blocks only undo
		/// an increment that really took place.
		/// </summary>
		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
		[DebuggerStepThrough]
		internal unsafe static void StartManagedModule(LanguageSupport* support) {
			bool registered = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
				SetHandleMessage((HandleSlot*)support, "The C++ module failed to load.\n");
				RuntimeHelpers.PrepareConstrainedRegions();
				try {
				} finally {
					Interlocked.Increment(ref AppDomainCount);
					registered = true;
				}
				// Any exception from initialization is turned into a module load exception
				// carrying the message that was current in the slot when it failed.
				InitializeLanguageSupport(support);
			} catch (Exception exception) {
				if (registered) {
					OnManagedCallbackFailed(support, exception);
				}
				ThrowModuleLoadException(GetHandleMessage((HandleSlot*)support), exception);
			} catch {
				if (registered) {
					OnManagedCallbackFailed(support, null);
				}
				ThrowModuleLoadException(GetHandleMessage((HandleSlot*)support), null);
			}
		}

		internal unsafe static LanguageSupport* AllocateLanguageSupport(LanguageSupport* support) {
			AllocHandleSlot((HandleSlot*)support);
			return support;
		}

		internal unsafe static void ReleaseLanguageSupport(LanguageSupport* support) {
			FreeHandleSlot((HandleSlot*)support);
		}

		[DebuggerStepThrough]
		internal unsafe static HandleSlot* AllocHandleSlot(HandleSlot* slot) {
			IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
			*(int*)slot = (int)intPtr.ToPointer();
			return slot;
		}

		[DebuggerStepThrough]
		internal unsafe static void FreeHandleSlot(HandleSlot* slot) {
			IntPtr value = new IntPtr(*(int*)slot);
			GCHandle gCHandle = (GCHandle)value;
			gCHandle.Free();
			*(int*)slot = 0;
		}

		[DebuggerStepThrough]
		internal unsafe static HandleSlot* SetHandleMessage(HandleSlot* slot, string t) {
			IntPtr value = new IntPtr(*(int*)slot);
			GCHandle gCHandle = (GCHandle)value;
			gCHandle.Target = t;
			return slot;
		}

		/// <summary>
		/// Reads back whatever message was last stored with SetHandleMessage; the slot must already
		/// hold a live handle.
		/// </summary>
		internal unsafe static string GetHandleMessage(HandleSlot* slot) {
			IntPtr value = new IntPtr(*(int*)slot);
			GCHandle gCHandle = (GCHandle)value;
			return (string)gCHandle.Target;
		}

		[DebuggerStepThrough]
		internal unsafe static ValueType GetManagedObject() {
			if (ManagedObjectHandle != null) {
				IntPtr value = new IntPtr(ManagedObjectHandle);
				return GCHandle.FromIntPtr(value);
			}
			return null;
		}

		[DebuggerStepThrough]
		internal static bool HasManagedObject() {
			return LookupManagedObject() != null;
		}

		[DebuggerStepThrough]
		internal unsafe static void EnsureManagedObject() {
			if (!HasManagedObject()) {
				object obj = new object();
				ManagedObjectHandle = null;
				StoreManagedObject(obj);
				InitRefCount = 0;
			}
			InitRefCount = InitRefCount + 1;
		}

		[DebuggerStepThrough]
		internal static bool AcquireManagedObject() {
			EnsureManagedObject();
			return HasManagedObject();
		}

		[DebuggerStepThrough]
		internal static void ReleaseManagedObject() {
			InitRefCount = InitRefCount - 1;
			if (InitRefCount == 0) {
				FreeManagedObject();
			}
		}

		[DebuggerStepThrough]
		internal unsafe static int _initatexit_m() {
			bool flag = true;
			int result = 0;
			if (AcquireManagedObject() == flag) {
				IntPtr intPtr = Marshal.AllocHGlobal(128);
				ExitListBegin = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
				ExitListEnd = ExitListBegin;
				ExitListSize = 32u;
				result = 1;
			}
			return result;
		}

		[DebuggerStepThrough]
		internal unsafe static int _initatexit_app_domain() {
			bool flag = true;
			if (AcquireManagedObject() == flag) {
				IntPtr intPtr = Marshal.AllocHGlobal(128);
				__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
				__onexitend_app_domain = __onexitbegin_app_domain;
				__exit_list_size_app_domain = 32u;
			}
			return 1;
		}

		[DebuggerStepThrough]
		internal static ModuleHandle GetThisModuleHandle() {
			return typeof(ThisModule).Module.ModuleHandle;
		}

		[DebuggerStepThrough]
		internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken) {
			ModuleHandle moduleHandle = GetThisModuleHandle();
			RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
			IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
			return (delegate*<void*>)functionPointer.ToPointer();
		}
	}
}
