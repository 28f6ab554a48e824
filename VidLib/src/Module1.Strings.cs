internal partial class Module1 {
    /// <summary>
    /// Sets the length stored at offset 16 to newLen, first calling crj to grow storage when the
    /// capacity at offset 24 is smaller; capacity is never reduced here, so shrinking only lowers
    /// the length.
    /// </summary>
    internal static unsafe void dem(VidLib.bo* array, uint newLen) {
        uint capacity = (uint)(*(int*)((nint)array + 24));
        if (capacity < newLen) {
            crj(array, newLen);
        }
        *(int*)((nint)array + 16) = (int)newLen;
    }
    /// <summary>
    /// Inequality is defined purely as the negation of den, so the two always agree.
    /// </summary>
    internal static unsafe bool deo(VidLib.bo* left, VidLib.bo* right) {
        return !den(left, right);
    }
    /// <summary>
    /// Same length update as dem, but growth goes through byj for this array type.
    /// </summary>
    internal static unsafe void der(VidLib.bq* array, uint newLen) {
        uint capacity = (uint)(*(int*)((nint)array + 24));
        if (capacity < newLen) {
            byj(array, newLen);
        }
        *(int*)((nint)array + 16) = (int)newLen;
    }
    /// <summary>
    /// Returns true when text begins with prefix, comparing wide characters by exact value or, when
    /// caseSens is false, ignoring case.
    /// </summary>
    internal static unsafe bool dfa(
        VidLib.eb* text,
        VidLib.eb* prefix,
        bool caseSens
    ) {
        uint prefixLength = (uint)(*(int*)((nint)prefix + 16));
        // An empty prefix matches any text, including empty text.
        if (prefixLength == 0u) {
            return true;
        }
        uint textLength = (uint)(*(int*)((nint)text + 16));
        if (textLength == 0u) {
            return false;
        }
        // Only the smaller of the two lengths is compared; for text "abc" and prefix "ab" the
        // count is 2 and "ab" is compared with "ab".
        if (prefixLength > textLength) {
            return false;
        }
        uint count;
        if (prefixLength < textLength) {
            count = prefixLength;
        } else {
            count = textLength;
        }
        // Both buffers are read from offset 28, the same slot the array helpers use for their data
        // pointer.
        char* textBuffer = *(char**)((nint)text + 28);
        char* prefixBuffer = *(char**)((nint)prefix + 28);
        if (caseSens) {
            int result = wcsncmp(prefixBuffer, textBuffer, count);
            return result == 0;
        }
        int resultIgnoringCase = wcsnicmp(prefixBuffer, textBuffer, count);
        return resultIgnoringCase == 0;
    }
    /// <summary>
    /// Removes space, tab, carriage return and line feed characters one at a time, using cjn to
    /// read the end being trimmed and cjk to drop it.
    /// </summary>
    internal static unsafe void dfb(VidLib.eb* text) {
        if ((uint)(*(int*)((nint)text + 16)) > 0u) {
            ushort space = ddy(32);
            while (*(ushort*)cjn((VidLib.cd*)text) == space
                || *(ushort*)cjn((VidLib.cd*)text) == ddy(9)
                || *(ushort*)cjn((VidLib.cd*)text) == ddy(13)
                || *(ushort*)cjn((VidLib.cd*)text) == ddy(10)) {
                cjk((VidLib.cd*)text);
                // The length is checked again after each removal, so an all-whitespace string
                // stops at length zero instead of reading an empty buffer.
                if ((uint)(*(int*)((nint)text + 16)) <= 0u) {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Mirror of dfb for the other end of the string: cjm reads the character and cjl removes it,
    /// with the same four whitespace codes.
    /// </summary>
    internal static unsafe void dfc(VidLib.eb* text) {
        if ((uint)(*(int*)((nint)text + 16)) > 0u) {
            ushort space = ddy(32);
            while (*(ushort*)cjm((VidLib.cd*)text) == space
                || *(ushort*)cjm((VidLib.cd*)text) == ddy(9)
                || *(ushort*)cjm((VidLib.cd*)text) == ddy(13)
                || *(ushort*)cjm((VidLib.cd*)text) == ddy(10)) {
                cjl((VidLib.cd*)text);
                if ((uint)(*(int*)((nint)text + 16)) <= 0u) {
                    break;
                }
            }
        }
    }
    internal static unsafe char* dff(VidLib.eb* text) {
        return dfe(text);
    }
    /// <summary>
    /// Assignment is a copy of source into target through deq, with -1 passed as its third
    /// argument; target is returned so calls can be chained.
    /// </summary>
    internal static unsafe VidLib.eb* dfh(VidLib.eb* target, VidLib.eb* source) {
        deq((VidLib.bq*)target, (VidLib.bq*)source, -1);
        return target;
    }
    /// <summary>
    /// Three-way compare of the first wide character only: 1 when left is greater, -1 when smaller,
    /// 0 when equal.
    /// </summary>
    internal static unsafe int dfl(char* left, char* right) {
        int result;
        ushort leftValue = *(ushort*)left;
        ushort rightValue = *(ushort*)right;
        if (leftValue > rightValue) {
            result = 1;
        } else {
            int sign = 0;
            if (leftValue != rightValue) {
                // Complementing 0 gives -1, the "less than" result.
                sign = ~sign;
            }
            result = sign;
        }
        return result;
    }
    internal static unsafe sbyte* dfs(VidLib.dh* text) {
        return dfr(text);
    }
    internal static unsafe VidLib.dh* dft(VidLib.dh* target, VidLib.dh* source) {
        del((VidLib.bo*)target, (VidLib.bo*)source, -1);
        return target;
    }
    /// <summary>
    /// Same three-way compare for one signed byte, so a byte of 0x80 counts as smaller than 0x7F.
    /// </summary>
    internal static unsafe int dfv(sbyte* left, sbyte* right) {
        int result;
        sbyte leftValue = *left;
        sbyte rightValue = *right;
        if (leftValue > rightValue) {
            result = 1;
        } else {
            int sign = 0;
            if (leftValue != rightValue) {
                sign = ~sign;
            }
            result = sign;
        }
        return result;
    }
    /// <summary>
    /// Returns the smaller of two signed ints; on a tie the right value is returned, which is equal
    /// anyway.
    /// </summary>
    internal static unsafe int dfw(int* left, int* right) {
        int leftValue = *left;
        int rightValue = *right;
        int smaller;
        if (leftValue < rightValue) {
            smaller = leftValue;
        } else {
            smaller = rightValue;
        }
        return smaller;
    }
    /// <summary>
    /// Reserves capacity without changing the length: only when newLen exceeds the capacity at
    /// offset 24 is the growth value at offset 20 set, to newEnlar or, if that is zero, to newLen,
    /// before crj grows the buffer.
    /// </summary>
    internal static unsafe void dfz(VidLib.bo* array, uint newLen, uint newEnlar) {
        if (newLen > (uint)(*(int*)((nint)array + 24))) {
            if (newEnlar > 0u) {
                *(int*)((nint)array + 20) = (int)newEnlar;
            } else {
                if (newLen > 0u) {
                    *(int*)((nint)array + 20) = (int)newLen;
                }
            }
            crj(array, newLen);
        }
    }
    /// <summary>
    /// Puts an array header into its empty state: no buffer, zero capacity and length, auh at
    /// offset 8, flag byte at offset 4 set to 1 and the bytes at 12 and 13 cleared.
    /// </summary>
    internal static unsafe void dga(VidLib.bo* array) {
        *(int*)((nint)array + 8) = auh;
        *(sbyte*)((nint)array + 4) = 1;
        *(sbyte*)((nint)array + 13) = 0;
        *(sbyte*)((nint)array + 12) = 0;
        *(int*)((nint)array + 28) = 0;
        *(int*)((nint)array + 24) = 0;
        *(int*)((nint)array + 16) = 0;
    }
    /// <summary>
    /// Same reserve logic as dfz for the other array type, growing through byj.
    /// </summary>
    internal static unsafe void dgc(VidLib.bq* array, uint newLen, uint newEnlar) {
        if (newLen > (uint)(*(int*)((nint)array + 24))) {
            if (newEnlar > 0u) {
                *(int*)((nint)array + 20) = (int)newEnlar;
            } else {
                if (newLen > 0u) {
                    *(int*)((nint)array + 20) = (int)newLen;
                }
            }
            byj(array, newLen);
        }
    }
    /// <summary>
    /// Same empty-state setup as dga, with aui stored at offset 8.
    /// </summary>
    internal static unsafe void dgd(VidLib.bq* array) {
        *(int*)((nint)array + 8) = aui;
        *(sbyte*)((nint)array + 4) = 1;
        *(sbyte*)((nint)array + 13) = 0;
        *(sbyte*)((nint)array + 12) = 0;
        *(int*)((nint)array + 28) = 0;
        *(int*)((nint)array + 24) = 0;
        *(int*)((nint)array + 16) = 0;
    }
    /// <summary>
    /// Unsigned minimum; for 3 and 7 it returns 3.
    /// </summary>
    internal static unsafe uint dge(uint* left, uint* right) {
        uint leftValue = *left;
        uint rightValue = *right;
        uint smaller;
        if (leftValue < rightValue) {
            smaller = leftValue;
        } else {
            smaller = rightValue;
        }
        return smaller;
    }
    /// <summary>
    /// Compares one byte as a signed value by walking the right pointer and reaching left through a
    /// fixed distance; the loop form lets dgg and dmt use the same shape with 2 and 4 bytes.
    /// </summary>
    internal static unsafe int dgf(sbyte* left, sbyte* right) {
        nint distance = (nint)left - (nint)right;
        sbyte* current = right;
        for (int index = 0; index < 1; index += 1) {
            sbyte leftByte = *(sbyte*)((nint)current + distance);
            sbyte rightByte = *current;
            if (leftByte < rightByte) {
                return -1;
            } else {
                if (leftByte > rightByte) {
                    return 1;
                }
            }
            current = (sbyte*)((nint)current + 1);
        }
        return 0;
    }
    /// <summary>
    /// Compares the two bytes of a wide character in memory order, as signed bytes, so the result
    /// follows byte layout rather than the numeric character value.
    /// </summary>
    internal static unsafe int dgg(char* left, char* right) {
        nint distance = (nint)left - (nint)right;
        sbyte* current = (sbyte*)right;
        for (int index = 0; index < 2; index += 1) {
            sbyte leftByte = *(sbyte*)((nint)current + distance);
            sbyte rightByte = *current;
            if (leftByte < rightByte) {
                return -1;
            } else {
                if (leftByte > rightByte) {
                    return 1;
                }
            }
            current = (sbyte*)((nint)current + 1);
        }
        return 0;
    }
    internal static unsafe uint dgh(VidLib.eb* text, char* value) {
        return dib((VidLib.bq*)text, value);
    }
    internal static unsafe int dey(VidLib.eb* text, char* value) {
        return die((VidLib.bq*)text, value);
    }
    internal static unsafe uint dgi(VidLib.dh* text, sbyte* value) {
        return dkg((VidLib.bo*)text, value);
    }
    internal static unsafe int dgj(VidLib.dh* text, sbyte* value) {
        return dkj((VidLib.bo*)text, value);
    }
    /// <summary>
    /// Decrements the counter at offset 8 when it is positive and reports true; at zero or below it
    /// is left unchanged and false is returned.
    /// </summary>
    internal static unsafe bool dgr(VidLib.bv* target) {
        int lockCount = *(int*)((nint)target + 8);
        if (lockCount <= 0) {
            return false;
        }
        *(int*)((nint)target + 8) = lockCount - 1;
        return true;
    }
    internal static unsafe int dgt(VidLib.bv* target) {
        return *(int*)((nint)target + 8);
    }
    /// <summary>
    /// Returns the median of three wide characters using dhi as the less-than test; for first &lt;
    /// second &lt; third the first two tests select second.
    /// </summary>
    internal static unsafe char* dhh(char* first, char* second, char* third) {
        if (dhi(first, second)) {
            if (dhi(second, third)) {
                return second;
            }
            if (dhi(first, third)) {
                return third;
            }
            return first;
        }
        if (dhi(first, third)) {
            return first;
        }
        if (dhi(second, third)) {
            return third;
        }
        return second;
    }
    /// <summary>
    /// memcmp compares bytes as unsigned values, so unlike dgg a byte of 0x80 sorts after 0x7F.
    /// </summary>
    internal static unsafe bool dhi(char* left, char* right) {
        int result = memcmp((void*)left, (void*)right, 2u);
        return result < 0;
    }
    internal static unsafe bool dhl(char* left, char* right) {
        int result = memcmp((void*)left, (void*)right, 2u);
        return result == 0;
    }
    internal static unsafe int dhn(char* left, char* right) {
        return memcmp((void*)left, (void*)right, 2u);
    }
    /// <summary>
    /// Median of three like dhh, but ordered by the dhs comparison applied with predicate.
    /// </summary>
    internal static unsafe char* dhr(VidLib.bz* predicate, char* first, char* second, char* third) {
        if (dhs(predicate, first, second)) {
            if (dhs(predicate, second, third)) {
                return second;
            }
            if (dhs(predicate, first, third)) {
                return third;
            }
            return first;
        }
        if (dhs(predicate, first, third)) {
            return first;
        }
        if (dhs(predicate, second, third)) {
            return third;
        }
        return second;
    }
    /// <summary>
    /// Turns a negative index into a position counted from the end using the length at offset 16;
    /// with length 5, index -1 gives 4. Callers must keep index within -length to length-1, since
    /// nothing is checked.
    /// </summary>
    internal static unsafe uint dih(VidLib.cd* array, int index) {
        int position;
        if (index < 0) {
            position = *(int*)((nint)array + 16) + index;
        } else {
            position = index;
        }
        return (uint)position;
    }
    /// <summary>
    /// Element address is the data pointer at offset 28 plus position times 2, the size of one wide
    /// character.
    /// </summary>
    internal static unsafe char* dii(VidLib.bq* array, int i) {
        uint position = dih((VidLib.cd*)array, i);
        return (char*)((nint)(*(char**)((nint)array + 28)) + (int)(position * 2u));
    }
    /// <summary>
    /// Hashes one wide character by passing its two bytes to dnv.
    /// </summary>
    internal static unsafe uint dik(char* item) {
        return dnv((byte*)item, 2u);
    }
    internal static unsafe char* dim(VidLib.bq* array) {
        return *(char**)((nint)array + 28);
    }
    /// <summary>
    /// Releases the buffer through crl, giving it the capacity as the size, and then clears
    /// pointer, length and capacity; capacity is read before being zeroed, so the order matters.
    /// </summary>
    internal static unsafe void dip(VidLib.bo* array) {
        uint buffer = (uint)(*(int*)((nint)array + 28));
        if (buffer != 0u) {
            crl(buffer, (uint)(*(int*)((nint)array + 24)));
        }
        *(int*)((nint)array + 28) = 0;
        *(int*)((nint)array + 16) = 0;
        *(int*)((nint)array + 24) = 0;
    }
    /// <summary>
    /// Same guarded decrement of the offset-8 counter as dgr.
    /// </summary>
    internal static unsafe bool diw(VidLib.bt* target) {
        int lockCount = *(int*)((nint)target + 8);
        if (lockCount <= 0) {
            return false;
        }
        *(int*)((nint)target + 8) = lockCount - 1;
        return true;
    }
    internal static unsafe int diy(VidLib.bt* target) {
        return *(int*)((nint)target + 8);
    }
    /// <summary>
    /// Byte version of the median-of-three, ordered by djn.
    /// </summary>
    internal static unsafe sbyte* djm(sbyte* first, sbyte* second, sbyte* third) {
        if (djn(first, second)) {
            if (djn(second, third)) {
                return second;
            }
            if (djn(first, third)) {
                return third;
            }
            return first;
        }
        if (djn(first, third)) {
            return first;
        }
        if (djn(second, third)) {
            return third;
        }
        return second;
    }
    /// <summary>
    /// Unsigned one-byte less-than through memcmp.
    /// </summary>
    internal static unsafe bool djn(sbyte* left, sbyte* right) {
        int result = memcmp((void*)left, (void*)right, 1u);
        return result < 0;
    }
    internal static unsafe bool djq(sbyte* left, sbyte* right) {
        int result = memcmp((void*)left, (void*)right, 1u);
        return result == 0;
    }
    internal static unsafe int djs(sbyte* left, sbyte* right) {
        return memcmp((void*)left, (void*)right, 1u);
    }
    /// <summary>
    /// Median of three for bytes, ordered by the djx comparison with predicate.
    /// </summary>
    internal static unsafe sbyte* djw(VidLib.bw* predicate, sbyte* first, sbyte* second, sbyte* third) {
        if (djx(predicate, first, second)) {
            if (djx(predicate, second, third)) {
                return second;
            }
            if (djx(predicate, first, third)) {
                return third;
            }
            return first;
        }
        if (djx(predicate, first, third)) {
            return first;
        }
        if (djx(predicate, second, third)) {
            return third;
        }
        return second;
    }
    /// <summary>
    /// Same negative-index handling as dih, for byte arrays.
    /// </summary>
    internal static unsafe uint dkm(VidLib.cb* array, int index) {
        int position;
        if (index < 0) {
            position = *(int*)((nint)array + 16) + index;
        } else {
            position = index;
        }
        return (uint)position;
    }
    /// <summary>
    /// Adds the position directly to the data pointer because each element is one byte.
    /// </summary>
    internal static unsafe sbyte* dkn(VidLib.bo* array, int i) {
        uint position = dkm((VidLib.cb*)array, i);
        return (sbyte*)((nint)(*(sbyte**)((nint)array + 28)) + (int)position);
    }
    internal static unsafe uint dkp(sbyte* item) {
        return dnv((byte*)item, 1u);
    }
    internal static unsafe sbyte* dkr(VidLib.bo* array) {
        return *(sbyte**)((nint)array + 28);
    }
    /// <summary>
    /// Resets the timer through dkv and returns the same pointer.
    /// </summary>
    internal static unsafe VidLib.Timer* dkt(VidLib.Timer* timer) {
        dkv(timer);
        return timer;
    }
    internal static unsafe void dku(VidLib.Timer* timer) {
    }
    /// <summary>
    /// After dkw runs, clears the first byte and copies each of five stored fields (offsets 16, 48,
    /// 56, 64, 80) back into its working field (8, 24, 32, 40, 72).
    /// </summary>
    internal static unsafe void dkv(VidLib.Timer* timer) {
        dkw(timer);
        *(sbyte*)timer = 0;
        *(double*)((nint)timer + 32) = *(double*)((nint)timer + 56);
        *(double*)((nint)timer + 40) = *(double*)((nint)timer + 64);
        *(double*)((nint)timer + 24) = *(double*)((nint)timer + 48);
        *(long*)((nint)timer + 72) = *(long*)((nint)timer + 80);
        *(double*)((nint)timer + 8) = *(double*)((nint)timer + 16);
    }
    /// <summary>
    /// Frees an int array's buffer through dma with its capacity, then clears pointer, length and
    /// capacity.
    /// </summary>
    internal static unsafe void dli(VidLib.mi* array) {
        uint buffer = (uint)(*(int*)((nint)array + 28));
        if (buffer != 0u) {
            dma(buffer, (uint)(*(int*)((nint)array + 24)));
        }
        *(int*)((nint)array + 28) = 0;
        *(int*)((nint)array + 16) = 0;
        *(int*)((nint)array + 24) = 0;
    }
    /// <summary>
    /// Sets the int array's length, growing it through dlx first when the capacity is too small.
    /// </summary>
    internal static unsafe void dlr(VidLib.mi* array, uint newLen) {
        uint capacity = (uint)(*(int*)((nint)array + 24));
        if (capacity < newLen) {
            dlx(array, newLen);
        }
        *(int*)((nint)array + 16) = (int)newLen;
    }
    /// <summary>
    /// The data pointer is an int*, so adding position scales by 4 bytes; negative indices count
    /// from the end as in dih.
    /// </summary>
    internal static unsafe int* dlt(VidLib.mi* array, int i) {
        int position;
        if (i < 0) {
            position = *(int*)((nint)array + 16) + i;
        } else {
            position = i;
        }
        return *(int**)((nint)array + 28) + position;
    }
    internal static unsafe int* dlu(VidLib.mi* array) {
        return *(int**)((nint)array + 28);
    }
    /// <summary>
    /// Resizes the int buffer to exactly newSize elements: zero frees it, otherwise dms reallocates
    /// with the old capacity so the old contents can be kept.
    /// </summary>
    internal static unsafe void dlx(VidLib.mi* array, uint newSize) {
        nint localMemory = (nint)array + 4;
        int* capacity = (int*)((nint)array + 24);
        int* buffer = (int*)((nint)array + 28);
        if (newSize == 0u) {
            dma(*buffer, (uint)(*capacity));
            *buffer = 0;
        } else {
            *buffer = dms(*buffer, newSize, (uint)(*capacity), 764);
        }
        // Only slots past the old capacity are new; with a capacity of 4 growing to 10, slots 4 to
        // 9 are zeroed, and when shrinking the loop does not run.
        uint firstNew;
        if (*buffer != 0) {
            firstNew = (uint)(*capacity);
        } else {
            firstNew = 0u;
        }
        // Zero-filling happens only when the flag byte at offset 4 is zero, which dmc sets up.
        if (*(byte*)localMemory == 0) {
            for (uint index = firstNew; (int)index < (int)newSize; index += 1u) {
                int* element = (int*)(*buffer + (int)(index * 4u));
                if (element != null) {
                    *element = 0;
                }
            }
        }
        *capacity = (int)newSize;
        // The length is clamped so it never exceeds the new capacity.
        uint length = (uint)(*(int*)((nint)array + 16));
        if (length > newSize) {
            *(int*)((nint)array + 16) = (int)newSize;
        }
    }
    /// <summary>
    /// Allocates a fresh buffer of newSize ints through dmr and records the capacity, without
    /// touching the length; the old pointer is overwritten, so call it only on an array that holds
    /// no buffer.
    /// </summary>
    internal static unsafe void dly(VidLib.mi* array, uint newSize) {
        *(int*)((nint)array + 24) = (int)newSize;
        if (newSize == 0u) {
            *(int*)((nint)array + 28) = 0;
        } else {
            *(int*)((nint)array + 28) = dmr(newSize, 0u, 742);
            if (*(byte*)((nint)array + 4) == 0) {
                for (uint index = 0u; (int)index < (int)newSize; index += 1u) {
                    int* element = (int*)(*(int*)((nint)array + 28) + (int)(index * 4u));
                    if (element != null) {
                        *element = 0;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Empty-state setup for int arrays; unlike dga and dgd the flag byte at offset 4 is 0, so dlx
    /// and dly zero new slots.
    /// </summary>
    internal static unsafe void dmc(VidLib.mi* array) {
        *(int*)((nint)array + 8) = avp;
        *(sbyte*)((nint)array + 4) = 0;
        *(sbyte*)((nint)array + 13) = 0;
        *(sbyte*)((nint)array + 12) = 0;
        *(int*)((nint)array + 28) = 0;
        *(int*)((nint)array + 24) = 0;
        *(int*)((nint)array + 16) = 0;
    }
    /// <summary>
    /// Clears one int, doing nothing for a null pointer.
    /// </summary>
    internal static unsafe void dmd(int* pointer) {
        if (pointer != null) {
            *pointer = 0;
        }
    }
    /// <summary>
    /// Hashes the four bytes of an int through dnv.
    /// </summary>
    internal static unsafe uint dmh(int* item) {
        return dnv((byte*)item, 4u);
    }
    /// <summary>
    /// Same guarded counter decrement as dgr, for this type.
    /// </summary>
    internal static unsafe bool dml(VidLib.ml* target) {
        int lockCount = *(int*)((nint)target + 8);
        if (lockCount <= 0) {
            return false;
        }
        *(int*)((nint)target + 8) = lockCount - 1;
        return true;
    }
    internal static unsafe int dmq(VidLib.ml* target) {
        return *(int*)((nint)target + 8);
    }
    /// <summary>
    /// Compares an int's four bytes in memory order as signed bytes, not as a numeric int.
    /// </summary>
    internal static unsafe int dmt(int* left, int* right) {
        nint distance = (nint)left - (nint)right;
        sbyte* current = (sbyte*)right;
        for (int index = 0; index < 4; index += 1) {
            sbyte leftByte = *(sbyte*)((nint)current + distance);
            sbyte rightByte = *current;
            if (leftByte < rightByte) {
                return -1;
            } else {
                if (leftByte > rightByte) {
                    return 1;
                }
            }
            current = (sbyte*)((nint)current + 1);
        }
        return 0;
    }
    /// <summary>
    /// Unsigned byte-order comparison of two ints through memcmp.
    /// </summary>
    internal static unsafe int dna(int* left, int* right) {
        return memcmp((void*)left, (void*)right, 4u);
    }
    internal static unsafe bool dnb(int* left, int* right) {
        int result = memcmp((void*)left, (void*)right, 4u);
        return result < 0;
    }
    /// <summary>
    /// Median of three ints in memcmp byte order, using dnb.
    /// </summary>
    internal static unsafe int* dnc(int* first, int* second, int* third) {
        if (dnb(first, second)) {
            if (dnb(second, third)) {
                return second;
            }
            if (dnb(first, third)) {
                return third;
            }
            return first;
        }
        if (dnb(first, third)) {
            return first;
        }
        if (dnb(second, third)) {
            return third;
        }
        return second;
    }
    /// <summary>
    /// Median of three ints ordered by the dnd comparison with predicate.
    /// </summary>
    internal static unsafe int* dnf(VidLib.mm* predicate, int* first, int* second, int* third) {
        if (dnd(predicate, first, second)) {
            if (dnd(predicate, second, third)) {
                return second;
            }
            if (dnd(predicate, first, third)) {
                return third;
            }
            return first;
        }
        if (dnd(predicate, first, third)) {
            return first;
        }
        if (dnd(predicate, second, third)) {
            return third;
        }
        return second;
    }
    internal static unsafe bool dnm(int* left, int* right) {
        int result = memcmp((void*)left, (void*)right, 4u);
        return result == 0;
    }
    /// <summary>
    /// Counts wide characters before the terminating NUL, looking at no more than cchMax of them.
    /// </summary>
    internal static unsafe int dnp(char* psz, uint cchMax, uint* pcchLength) {
        int result = 0;
        uint originalMax = cchMax;
        if (cchMax != 0u) {
            while (*(ushort*)psz != 0) {
                psz = (char*)((nint)psz + 2);
                cchMax -= 1u;
                if (cchMax == 0u) {
                    break;
                }
            }
        }
        // Running out of the limit before a NUL, or a cchMax of zero, gives the invalid-argument
        // HRESULT; "abc" with limit 10 stops with 7 left and length 3, while limit 3 ends at zero
        // and fails.
        if (cchMax == 0u) {
            result = unchecked((int)0x80070057u);
        }
        // The length written is 0 whenever the result is a failure.
        if (pcchLength != null) {
            int length;
            if (result >= 0) {
                length = (int)(originalMax - cchMax);
            } else {
                length = 0;
            }
            *(int*)pcchLength = length;
        }
        return result;
    }
    /// <summary>
    /// Accepts a buffer size from 1 to cchMax; the string is measured with dnp only when a length
    /// pointer is given, otherwise just the size is checked.
    /// </summary>
    internal static unsafe int dnq(char* pszDest, uint cchDest, uint* pcchDestLength, uint cchMax) {
        int result = 0;
        if (cchDest == 0u || cchDest > cchMax) {
            result = unchecked((int)0x80070057u);
        }
        if (pcchDestLength != null) {
            if (result >= 0) {
                result = dnp(pszDest, cchDest, pcchDestLength);
            } else {
                *(int*)pcchDestLength = 0;
            }
        }
        return result;
    }
    /// <summary>
    /// With flag 256 set, a null destination is allowed only with size zero and no length is
    /// measured for a zero size; without it, checking goes through dnq, which rejects size zero.
    /// </summary>
    internal static unsafe int dnr(char** ppszDest, uint* pcchDest, uint* pcchDestLength, uint cchMax, uint dwFlags) {
        int result = 0;
        if ((dwFlags & 256u) != 0u) {
            char* destination = *ppszDest;
            uint destinationSize = *pcchDest;
            if ((destination == null && destinationSize != 0u) || destinationSize > cchMax) {
                result = unchecked((int)0x80070057u);
            }
            if (pcchDestLength != null) {
                if (result >= 0 && destinationSize != 0u) {
                    result = dnp(destination, destinationSize, pcchDestLength);
                } else {
                    *(int*)pcchDestLength = 0;
                }
            }
        } else {
            char* destination = *ppszDest;
            result = dnq(destination, *pcchDest, pcchDestLength, cchMax);
        }
        return result;
    }
    /// <summary>
    /// Copies wide characters until cchToCopy runs out, a NUL is met or the destination is full,
    /// and always writes a terminating NUL.
    /// </summary>
    internal static unsafe int dns(char* pszDest, uint cchDest, uint* pcchNewDestLength, char* pszSrc, uint cchToCopy) {
        uint copied = 0u;
        int result = 0;
        if (cchDest != 0u) {
            while (cchToCopy != 0u) {
                ushort current = *(ushort*)pszSrc;
                if (current == 0) {
                    break;
                }
                *(ushort*)pszDest = current;
                pszDest = (char*)((nint)pszDest + 2);
                pszSrc = (char*)((nint)pszSrc + 2);
                cchDest -= 1u;
                cchToCopy -= 1u;
                copied = copied + 1u;
                if (cchDest == 0u) {
                    break;
                }
            }
        }
        // When the destination filled up, the last copied character is replaced by the NUL and the
        // insufficient-buffer HRESULT is returned; cchDest 4 and "abcdef" leaves "abc" with a
        // count of 3. cchDest must be at least 1 for this step back to stay inside the buffer.
        if (cchDest == 0u) {
            pszDest = (char*)((nint)pszDest - 2);
            copied = copied - 1u;
            result = unchecked((int)0x8007007Au);
        }
        *(ushort*)pszDest = 0;
        if (pcchNewDestLength != null) {
            *(int*)pcchNewDestLength = (int)copied;
        }
        return result;
    }
    /// <summary>
    /// Position-weighted checksum: each byte times its 1-based position times 7, summed with
    /// unsigned wrap-around; bytes 2 and 3 give 2*1*7 + 3*2*7 = 56, and zero length gives 0.
    /// </summary>
    internal static unsafe uint dnv(byte* ptr, uint len) {
        uint position, remaining;
        uint hash = 0u;
        if (0u < len) {
            position = 1u;
            // Starting one byte before ptr lets the 1-based position index the bytes directly.
            byte* beforeStart = (byte*)((nint)ptr - 1);
            remaining = len;
            do {
                byte value = *(byte*)((nint)beforeStart + (int)position);
                hash = value * position * 7u + hash;
                position = position + 1u;
                remaining = remaining - 1u;
            } while (remaining > 0u);
        }
        return hash;
    }
    internal static unsafe int c99_vsnprintfA(sbyte* s, uint n, sbyte* format, sbyte* args) {
        int written = _vsnprintf(s, n, format, args);
        // The C runtime's _vsnprintf returns a negative value when the output does not fit and
        // does not then terminate it, so the last byte is set to NUL here.
        if (written < 0) {
            if (n > 0u) {
                sbyte* last = (sbyte*)((nint)s + (int)n - 1);
                *last = 0;
            }
            // On truncation a size about 30 percent larger than n plus 3 is returned instead of a
            // negative value; n of 100 gives 133.
            written = (int)(n * 13u) / 10 + 3;
        }
        return written;
    }
    internal static unsafe int c99_vsnprintfW(char* s, uint n, char* format, sbyte* args) {
        int written = _vsnwprintf(s, n, format, args);
        if (written < 0) {
            if (n > 0u) {
                // The last wide character sits at byte offset n*2 - 2, since each element is two
                // bytes.
                short* last = (short*)((nint)s + (int)(n * 2u) - 2);
                *last = 0;
            }
            written = (int)(n * 13u) / 10 + 3;
        }
        return written;
    }
    internal static unsafe VidLib.VidEnableCrashHandler* dnz(VidLib.VidEnableCrashHandler* handler) {
        return handler;
    }
    internal static unsafe void doa(VidLib.VidEnableCrashHandler* handler) {
    }
    /// <summary>
    /// Stores the reload flag in the byte at offset 12 of the grabber.
    /// </summary>
    internal static unsafe void doc(CWebGrab* grabber, bool bForceReload) {
        *(bool*)((nint)grabber + 12) = bForceReload;
    }
    /// <summary>
    /// Returns true only when the 32-bit value, after reversing its byte order, is a run of one
    /// bits from the top followed only by zeros; zero is rejected.
    /// </summary>
    internal static bool dod(uint n) {
        if (n == 0u) {
            return false;
        }
        // Reverses the four bytes, so bytes FF FF FF 00 in memory become 0xFFFFFF00 and their
        // order runs from the top bit down.
        n = (n & 65280u | n << 16) << 8 | (n & 16711680u | n >> 16) >> 8;
        bool zeroSeen = false;
        // Once a zero bit is seen, any later one bit fails; 0xFFFFFF00 passes, 0xFF00FF00 fails
        // and 0xFFFFFFFF passes.
        for (int bit = 31; bit >= 0; bit -= 1) {
            if (!zeroSeen) {
                if ((1 << bit & (int)n) == 0) {
                    zeroSeen = true;
                }
            } else {
                if ((1 << bit & (int)n) != 0) {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Copies ver into the string at offset 168 through buq.
    /// </summary>
    internal static unsafe void dof(VidLib.VidLicense* license, VidLib.eb* ver) {
        buq((VidLib.eb*)((nint)license + 168), ver);
    }
    /// <summary>
    /// Copies info into the string at offset 200 through buq.
    /// </summary>
    internal static unsafe void dog(VidLib.VidLicense* license, VidLib.eb* info) {
        buq((VidLib.eb*)((nint)license + 200), info);
    }
    /// <summary>
    /// Stores a new key only if dpj succeeds, bwc does not report true for the stored and new key,
    /// and dom accepts it; the result then comes from dpl.
    /// </summary>
    internal static unsafe bool dox(VidLib.VidLicense* a, VidLib.eb* license) {
        if (!dpj(a)) {
            return false;
        }
        VidLib.eb* storedLicense = (VidLib.eb*)((nint)a + 256);
        if (bwc((VidLib.bq*)storedLicense, (VidLib.bq*)license)) {
            return false;
        }
        if (!dom(a, license)) {
            return false;
        }
        // The stored key at offset 256 is overwritten only after dom passes, so a rejected key
        // leaves the old one in place.
        buq(storedLicense, license);
        return dpl(a);
    }
    /// <summary>
    /// Accepts a mask with exactly one bit set, or exactly two bits only when they are 4 and 8; 2
    /// and 12 pass, while 5, 0 and 7 fail.
    /// </summary>
    internal static bool dpe(uint allowedLicensingSystems) {
        // This test is made before the loop, which shifts the mask down to zero.
        bool pairAllowed = (allowedLicensingSystems & 4u) != 0u && (allowedLicensingSystems & 8u) != 0u;
        int selectedCount = 0;
        if (allowedLicensingSystems != 0u) {
            do {
                selectedCount = ((int)allowedLicensingSystems & 1) + selectedCount;
                allowedLicensingSystems = allowedLicensingSystems >> 1;
            } while (allowedLicensingSystems != 0u);
            if (selectedCount == 2) {
                return pairAllowed;
            }
            if (selectedCount == 1) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Copies the mask at offset 604 into offset 592, runs dpf, and calls dqc only when the byte at
    /// 4 is set and the byte at 5 is clear.
    /// </summary>
    internal static unsafe void dpi(VidLib.VidLicense* license) {
        *(int*)((nint)license + 592) = *(int*)((nint)license + 604);
        dpf(license);
        if (*(byte*)((nint)license + 4) != 0 && *(byte*)((nint)license + 5) == 0) {
            dqc(license);
        }
    }
    internal static unsafe bool dpn(uint* result) {
        return cqu(result);
    }
    /// <summary>
    /// The result depends only on the int at offset 588 being zero; licenseKey and verbose are not
    /// read.
    /// </summary>
    internal static unsafe bool dpo(VidLib.VidLicense* license, VidLib.eb* licenseKey, bool verbose) {
        return *(int*)((nint)license + 588) == 0;
    }
    /// <summary>
    /// Checks with the key stored at offset 256.
    /// </summary>
    internal static unsafe bool dpq(VidLib.VidLicense* license, bool verbose) {
        return dpo(license, (VidLib.eb*)((nint)license + 256), verbose);
    }
    /// <summary>
    /// Stores two strings at offsets 516 and 548 and the two version numbers at 580 and 584.
    /// </summary>
    internal static unsafe void dpr(VidLib.VidLicense* license, VidLib.eb* npappcode, VidLib.eb* np16appcode, int verMajor, int verMinor) {
        buq((VidLib.eb*)((nint)license + 516), npappcode);
        buq((VidLib.eb*)((nint)license + 548), np16appcode);
        *(int*)((nint)license + 580) = verMajor;
        *(int*)((nint)license + 584) = verMinor;
    }
    /// <summary>
    /// Registers dpw with _atexit_m so it runs when the process exits.
    /// </summary>
    internal static unsafe void dpv() {
        _atexit_m((delegate*<void>)(&dpw));
    }
    /// <summary>
    /// For controls 21, 22 and 24, sets each check state from bits 1, 2 and 4 of the mask at offset
    /// 592 and shows or hides each one from the same bit of the mask at 604; these are the offsets
    /// dpi fills.
    /// </summary>
    internal static unsafe void dqa(VidLib.CDynDialogEx* dlg, void* p) {
        int checkedMask = *(int*)((nint)p + 592);
        uint enabledMask = (uint)(*(int*)((nint)p + 604));
        CButton* firstButton = (CButton*)dym((CWnd*)dlg, 21);
        dtt(firstButton, checkedMask & 1);
        int firstShowCommand;
        // 0 and 5 are the Windows hide and show commands passed to ebd.
        if ((enabledMask & 1u) == 0u) {
            firstShowCommand = 0;
        } else {
            firstShowCommand = 5;
        }
        ebd((CWnd*)firstButton, firstShowCommand);
        CButton* secondButton = (CButton*)dym((CWnd*)dlg, 22);
        dtt(secondButton, checkedMask & 2);
        int secondShowCommand;
        if ((enabledMask & 2u) == 0u) {
            secondShowCommand = 0;
        } else {
            secondShowCommand = 5;
        }
        ebd((CWnd*)secondButton, secondShowCommand);
        CButton* thirdButton = (CButton*)dym((CWnd*)dlg, 24);
        dtt(thirdButton, checkedMask & 4);
        int thirdShowCommand;
        if ((enabledMask & 4u) == 0u) {
            thirdShowCommand = 0;
        } else {
            thirdShowCommand = 5;
        }
        ebd((CWnd*)thirdButton, thirdShowCommand);
    }
    /// <summary>
    /// Writes the chosen value, the control ID minus 20, into the int whose address is held at
    /// offset 132 of the item; control 21 gives 1, 22 gives 2, and 24 gives 4.
    /// </summary>
    internal static unsafe void dqb(uint hparam, uint lparam, VidLib.CDynDialogItemEx* item) {
        if (item != null) {
            uint targetAddress = (uint)(*(int*)((nint)item + 132));
            if (targetAddress != 0u) {
                int* target = (int*)targetAddress;
                uint selection = hparam - 20u;
                *target = (int)selection;
                // Bit 4 always brings bit 8 with it, so control 24 stores 12, the one two-bit
                // combination that dpe accepts.
                if ((selection & 4u) != 0u) {
                    *target = (int)selection | 8;
                }
            }
        }
    }
    /// <summary>
    /// Ignores its arguments and passes 12 to dzn for the dialog held in beh.
    /// </summary>
    internal static unsafe void dqs(uint hparam, uint lparam, VidLib.CDynDialogItemEx* dlg) {
        dzn((CDialog*)beh, 12);
    }
    /// <summary>
    /// Same as dqs, passing 13.
    /// </summary>
    internal static unsafe void dqt(uint hparam, uint lparam, VidLib.CDynDialogItemEx* dlg) {
        dzn((CDialog*)beh, 13);
    }
    /// <summary>
    /// Same as dqs, passing 14.
    /// </summary>
    internal static unsafe void dqu(uint hparam, uint lparam, VidLib.CDynDialogItemEx* dlg) {
        dzn((CDialog*)beh, 14);
    }
    /// <summary>
    /// Acts only when the dialog's window handle at offset 32 matches hwnd, then sets the progress
    /// control bdx up with 0 and 100 through dtr and with bdy through dtq; false is returned in
    /// both cases.
    /// </summary>
    internal static unsafe bool dra(uint msg, HWND__* hwnd, uint wp, int lp, VidLib.CDynDialogEx* dlg, void* userData) {
        if (dlg != null && *(HWND__**)((nint)dlg + 32) == hwnd) {
            CProgressCtrl* progress = (CProgressCtrl*)dym((CWnd*)dlg, bdx);
            dtr(progress, 0, 100);
            dtq(progress, bdy);
            return false;
        }
        return false;
    }
}
