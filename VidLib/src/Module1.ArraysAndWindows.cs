internal partial class Module1
    {
    /// <summary>
    /// Resizes the buffer of an array header to exactly newSize slots. The array keeps a byte flag
    /// at offset 4, the used count at 16, the allocated capacity at 24 and the 8-byte entry buffer
    /// at 28. When the flag is zero, each slot is torn down or set up one by one. Example: capacity
    /// 4, count 3, newSize 2 tears down slots 2 and 3, sets capacity to 2 and clips count to 2.
    /// </summary>
    internal static unsafe void cdg(global::VidLib.gf* a, uint newSize)
    {
        global::VidLib.gf* b;
        global::VidLib.gf* c;
        uint e, i, l;

        // Slots from newSize up to the old capacity are passed to ccv before the buffer shrinks,
        // because after ceh runs they are out of reach; when growing the loop body never runs.
        if ((*(byte*)(((int)a) + 4)) == 0)
        {
            i = newSize;
            if (((int)newSize < (*(int*)(((int)a) + 24))))
            {
                global::VidLib.gf* n;
                n = (global::VidLib.gf*)(((int)a) + 28);
                do
                {
                    ccv((global::VidLib.gg*)(((int)(i * 8)) + (*(int*)(n))));
                    i = (i + 1);
                }
                while (((int)i < (*(int*)(((int)a) + 24))));
            }
        }

        // A size of zero hands the buffer to cdi and leaves a null pointer, so later code can test
        // offset 28 for emptiness. Any other size goes to ceh with the old capacity, and the
        // result replaces the pointer.
        if ((newSize == 0))
        {
            c = (global::VidLib.gf*)(((int)a) + 24);
            b = (global::VidLib.gf*)(((int)a) + 28);
            cdi((*(int*)(b)), (*(uint*)(c)));
            (*(int*)(b)) = 0;
        }
        else
        {
            c = (global::VidLib.gf*)(((int)a) + 24);
            b = (global::VidLib.gf*)(((int)a) + 28);
            (*(int*)(b)) = (int)ceh((*(int*)(b)), newSize, (*(uint*)(c)), 764);
        }

        // The capacity at offset 24 still holds the old value here. It marks where the new,
        // uninitialised slots begin, or 0 if no buffer came back.
        if ((*(int*)(b)) != 0)
        {
            l = (*(uint*)(c));
        }
        else
        {
            l = 0;
        }

        // Growing from 4 to 9 runs cdm on slots 4 through 8, so each new entry starts as two zero
        // words.
        if ((*(byte*)(((int)a) + 4)) == 0)
        {
            e = l;
            if (((int)l < (int)newSize))
            {
                do
                {
                    cdm((global::VidLib.gg*)(((int)(e * 8)) + (*(int*)(b))));
                    e = (e + 1);
                }
                while (((int)e < (int)newSize));
            }
        }

        (*(int*)(c)) = unchecked((int)newSize);
        // The capacity is written only after both loops, because they read the old value. The
        // count is then clipped so it never exceeds the new capacity.
        if ((*(uint*)(((int)a) + 16)) > newSize)
        {
            (*(int*)(((int)a) + 16)) = unchecked((int)newSize);
        }
    }
    
    /// <summary>
    /// Tears down one slot through ccv, the same call cdg uses on trimmed slots.
    /// </summary>
    internal static unsafe void cdk(global::VidLib.gg* pointer)
    {
			ccv(pointer);
    }
	
    /// <summary>
    /// Sets up an 8-byte entry as two zero words, the empty state that the append and copy routines
    /// expect. The flag is set on every normal path, so the finally block calls delete only if the
    /// try body exits by an exception.
    /// </summary>
    internal static unsafe void cdm(global::VidLib.gg* pointer)
    {
        global::VidLib.gg* a = (pointer);
        bool b = (false);
		try {
			if ((pointer == null))
			{
				b = (true);
			}
			else
			{
				(*(int*)(pointer)) = 0;
				(*(int*)(((int)pointer) + 4)) = 0;
				b = (true);
			}
		}
		finally {
			if ((!b))
			{
				delete(a, pointer);
			}
		}
    }
	
    /// <summary>
    /// Passes the entry's 8 raw bytes to dnv, so entries with equal bytes give equal results.
    /// </summary>
    internal static unsafe uint cdq(global::VidLib.gg* item)
    {
        return dnv(((byte*)(item)), 8);
    }
	
    /// <summary>
    /// Uses the int at offset 8 as a counter and takes one from it only while it is positive. The
    /// return value tells the caller whether a unit was available; at zero or below it stays
    /// unchanged and false is returned.
    /// </summary>
    internal static unsafe bool cdu(global::VidLib.gk* a)
    {
        int b = *((int*)(((int)a) + 8));
        if ((b > 0))
        {
            (*(int*)(((int)a) + 8)) = (b - 1);
            return (true);
        }
        return (false);
    }
	
    /// <summary>
    /// Reads the same counter that cdu decrements.
    /// </summary>
    internal static unsafe int cdz(global::VidLib.gk* a)
    {
        return ((*(int*)(((int)a) + 8)));
    }
	
    /// <summary>
    /// Runs ccx on a non-null pair and does nothing for null. delete is reached only when an
    /// exception leaves the flag unset.
    /// </summary>
    internal static unsafe void cec(global::VidLib.gi.Pair* pointer)
    {
        global::VidLib.gi.Pair* a = (pointer);
        bool b = (false);
		try {
			if ((pointer == null))
			{
				b = (true);
			}
			else
			{
				ccx(pointer);
				b = (true);
			}
		}
		finally {
			if ((!b))
			{
				delete(a, pointer);
			}
		}
    }
	
    /// <summary>
    /// Bit 0 of b decides whether the memory is also released after des has run on it; the pointer
    /// is returned either way.
    /// </summary>
    internal static unsafe void* ced(global::VidLib.gi.Pair* a, uint b)
    {
        des(((VidLib.eb*)( a)));
        if ((((b & 1) != 0)))
        {
            delete(a);
        }
        return (a);
    }

    /// <summary>
    /// Builds a from o by first making a empty (count word 0, buffer word 4) and then passing each
    /// of o's entries to ccw. The entries are 36 bytes apart, so the third one sits at o's buffer
    /// plus 72.
    /// </summary>
    internal static unsafe VidLib.gg* cee(VidLib.gg* a, VidLib.gg* o)
    {
        (*(int*)((int)a)) = 0;
        (*(int*)(4 + (int)a)) = 0;
        int b;
        uint c = 0;
        if (0 < (*(uint*)((int)o)))
        {
            global::VidLib.gg* e;
            e = (global::VidLib.gg*)(4 + (int)o);
            b = 0;
            do
            {
                ccw(a, ((*(int*)(e)) + b));
                c = (c + 1);
                b = (b + 36);
            }
            while ((c < (*(uint*)((int)o))));
        }

        return a;
    }
	
    /// <summary>
    /// Sets up a fresh buffer of newSize slots through ceg and records newSize as the capacity. The
    /// used count at offset 16 is left alone; a zero size leaves a null buffer.
    /// </summary>
    internal static unsafe void cef(global::VidLib.gf* a, uint newSize)
    {
        (*(int*)(24 + (int)a)) = unchecked((int)newSize);
        if ((newSize == 0))
        {
            (*(int*)(28 + (int)a)) = 0;
        }
        else
        {
            (*(int*)(28 + (int)a)) = (int)ceg(newSize, 0, 742);
            // Only when the flag at offset 4 is zero is each new slot zeroed through cdm.
            // Otherwise the slots keep whatever ceg returned.
            if (((*(byte*)(((int)a) + 4))) == 0)
            {
                uint b;
                b = 0;
                if ((0 < unchecked((int)newSize)))
                {
                    do
                    {
                        cdm((global::VidLib.gg*)(((int)(((b) * 8))) + (*(int*)(28 + (int)a))));
                        b = (b + 1);
                    }
                    while ((b < newSize));
                }
            }
        }
    }
	
    /// <summary>
    /// Puts an array header into its empty state: the word at offset 8 takes ace, the three flag
    /// bytes are cleared, and buffer, capacity and count become zero. cdg, cef and the append
    /// routines read these fields, so this runs first.
    /// </summary>
    internal static unsafe void cei(global::VidLib.gf* a)
    {
        (*(int*)(((int)a) + 8)) = ace;
        (*(sbyte*)(((int)a) + 4)) = 0;
        (*(sbyte*)(((int)a) + 13)) = 0;
        (*(sbyte*)(((int)a) + 12)) = 0;
        (*(int*)(((int)a) + 28)) = 0;
        (*(int*)(((int)a) + 24)) = 0;
        (*(int*)(((int)a) + 16)) = 0;
    }
	
    /// <summary>
    /// Orders two 8-byte keys by memcmp, which compares bytes as unsigned values from the first
    /// byte on. Only the sign of the result carries meaning.
    /// </summary>
    internal static unsafe int cep(global::VidLib.gg* a, global::VidLib.gg* b)
    {
        return memcmp(a, b, 8);
    }
	
    /// <summary>
    /// The strict less-than used by cer, built on the same unsigned byte order as cep.
    /// </summary>
    internal static unsafe bool ceq(global::VidLib.gg* a, global::VidLib.gg* b)
    {
        return (memcmp(a, b, 8) < 0);
    }
	
    /// <summary>
    /// Returns the middle of three keys using only ceq. Example with keys 1, 5 and 3: 1&lt;5 holds,
    /// 5&lt;3 fails and 1&lt;3 holds, so c (3) is returned. Equal keys fall to the else branches,
    /// so some of the tied pointers is still returned.
    /// </summary>
    internal static unsafe global::VidLib.gg* cer(global::VidLib.gg* a, global::VidLib.gg* b, global::VidLib.gg* c)
    {
        if ((global::Module1.ceq(a, b)))
        {
            if ((global::Module1.ceq(b, c)))
            {
                return b;
            }
            else
            {
                if ((global::Module1.ceq(a, c)))
                {
                    return c;
                }
                else
                {
                    return a;
                }
            }
        }
        else
        {
            if ((global::Module1.ceq(a, c)))
            {
                return a;
            }
            else
            {
                if ((global::Module1.ceq(b, c)))
                {
                    return c;
                }
                else
                {
                    return b;
                }
            }
        }
    }
	
    /// <summary>
    /// The same median-of-three choice as cer, with ces(e, x, y) as the less-than test, so the
    /// order comes from whatever e supplies.
    /// </summary>
    internal static unsafe global::VidLib.gg* ceu(global::VidLib.gl* e, global::VidLib.gg* a, global::VidLib.gg* b, global::VidLib.gg* c)
    {
        if ((global::Module1.ces(e, a, b)))
        {
            if ((global::Module1.ces(e, b, c)))
            {
                return b;
            }
            else
            {
                if ((global::Module1.ces(e, a, c)))
                {
                    return c;
                }
                else
                {
                    return a;
                }
            }
        }
        else
        {
            if ((global::Module1.ces(e, a, c)))
            {
                return a;
            }
            else
            {
                if ((global::Module1.ces(e, b, c)))
                {
                    return c;
                }
                else
                {
                    return b;
                }
            }
        }
    }
	
    /// <summary>
    /// Compares two 8-byte keys byte by byte as signed values and returns -1, 1 or 0 at the first
    /// difference. This order differs from cep: a byte 0x80 reads as -128 here and sorts below
    /// 0x01, while memcmp puts it above.
    /// </summary>
    internal static unsafe int cev(global::VidLib.gg* a, global::VidLib.gg* b)
    {
        global::VidLib.gg* c;

        int e = 0;
        c = b;
        sbyte i,l;
        global::VidLib.gg* n;
        // n holds the distance from b to a, so n plus the moving pointer c addresses the matching
        // byte of a while only c is advanced.
        n = (global::VidLib.gg*)(((int)a) - ((int)b));
        do
        {
            l = (*(sbyte*)(((int)n) + ((int)c)));
            i = (*(sbyte*)(((int)c)));
            if ((l < i))
            {
                return -1;
            }
            else
            {
                if ((l > i))
                {
                    return 1;
                }
                else
                {
                    e = (e + 1);
                    c = (global::VidLib.gg*)(((int)c) + 1);
                }
            }
        }
        while ((e < 8));
        return 0;
    }
	
    /// <summary>
    /// True only when all 8 bytes match, so it agrees with cep returning 0.
    /// </summary>
    internal static unsafe bool cfc(global::VidLib.gg* a, global::VidLib.gg* b)
    {
        return (memcmp(a, b, 8) == 0);
    }

    /// <summary>
    /// Turns a numeric template ID into a pointer-typed value, following the Win32 integer-resource
    /// convention, and calls the string overload.
    /// </summary>
    internal static unsafe int cff(CDialog* a, uint nIDTemplate, CWnd* pParentWnd)
    {
        return cff(a, (char*)(ushort)nIDTemplate, pParentWnd);
    }
	
    /// <summary>
    /// Enables the window whose handle is stored at offset 32 of the CWnd.
    /// </summary>
    internal static unsafe void cfg(global::CWnd* a)
    {
        EnableWindow((*(int*)(((int)a) + 32)), 1);
    }

    /// <summary>
    /// Disables the same window handle that cfg enables.
    /// </summary>
    internal static unsafe void cfh(global::CWnd* a)
    {
        EnableWindow((*(int*)(((int)a) + 32)), 0);
    }
	
    /// <summary>
    /// Requires a read of exactly nCount bytes. Any shorter count from dyt throws an archive
    /// exception with cause 3, MFC's end-of-file cause, so callers never see a partial buffer.
    /// </summary>
    internal static unsafe void cfi(global::CArchive* a, void* lpBuf, uint nCount)
    {
        if ((global::Module1.dyt(a, lpBuf, nCount) != nCount))
        {
            global::Module1.AfxThrowArchiveException(3, null);
        }
    }
	
    /// <summary>
    /// Runs memcpy_s and turns a nonzero CRT error code into an MFC exception through
    /// AfxCrtErrorCheck.
    /// </summary>
    internal static unsafe void cfj(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        global::Module1.AfxCrtErrorCheck(memcpy_s(_S1, _S1max, _S2, _N));
    }

    /// <summary>
    /// Uses the device-context handle stored at offset 8 of the CDC.
    /// </summary>
    internal static unsafe int cfk(global::CDC* a, uint nFirstChar, uint nLastChar, int* lpBuffer)
    {
        return GetCharWidthW((*(int*)(((int)a) + 8)), nFirstChar, nLastChar, lpBuffer);
    }

    internal static unsafe int cfl(global::CDC* a, int nIndex)
    {
        return GetDeviceCaps((*(int*)(((int)a) + 8)), nIndex);
    }

    /// <summary>
    /// Gets a DC for the window handle at offset 32 and passes it to dyy, which returns the CDC
    /// pointer.
    /// </summary>
    internal static unsafe global::CDC* cfm(global::CWnd* a)
    {
        return dyy(GetDC((*(int*)(((int)a) + 32))));
    }

    /// <summary>
    /// Creates a GDI font from the given fields and binds it to the CFont through dxx; the return
    /// value is dxx's result.
    /// </summary>
    internal static unsafe int cfn(global::CFont* a, int nHeight, int nWidth, int nEscapement, int nOrientation, int nWeight, byte bItalic, byte bUnderline, byte cStrikeOut, byte nCharSet, byte nOutPrecision, byte nClipPrecision, byte nQuality, byte nPitchAndFamily, char* lpszFacename)
    {
        return dxx(((CGdiObject*)(a)), (void*)CreateFontW(nHeight, nWidth, nEscapement, nOrientation, nWeight, bItalic, bUnderline, cStrikeOut, nCharSet, nOutPrecision, nClipPrecision, nQuality, nPitchAndFamily, lpszFacename));
    }
	
    /// <summary>
    /// Maps CRT errno values to MFC exceptions: ENOMEM (12) throws a memory exception, EINVAL (22)
    /// and ERANGE (34) throw an invalid-argument exception. STRUNCATE (80) and success come back
    /// unchanged, and every other code also throws an invalid-argument exception.
    /// </summary>
    internal static int AfxCrtErrorCheck(int error)
    {
        switch (error)
        {
            case 0:
            {
                return error;
            }

            case 12:
            {
                global::Module1.AfxThrowMemoryException();
                return error;
            }

            case 22:
            case 34:
            {
                global::Module1.AfxThrowInvalidArgException();
                return error;
            }

            case 80:
            {
                return error;
            }

            default:
            {
                global::Module1.AfxThrowInvalidArgException();
                return error;
            }
        }
    }

    /// <summary>
    /// Sends STM_SETICON (368) to the static control. The value returned by the message becomes the
    /// result, as an icon handle.
    /// </summary>
    internal static unsafe HICON__* cfo(global::CStatic* a, HICON__* hIcon)
    {
        return (HICON__*)SendMessageW((*(int*)(((int)a) + 32)), 368, ((uint)hIcon), 0);
    }

    /// <summary>
    /// Reads the window handle at offset 32 and gives 0 for a null CWnd instead of dereferencing
    /// it.
    /// </summary>
    internal static unsafe HWND__* cfp(global::CWnd* a)
    {
        int b;
        if ((a == null))
        {
            b = 0;
        }
        else
        {
            b = *((int*)(((int)a) + 32));
        }
        return (HWND__*)b;
    }

    /// <summary>
    /// Reads the font handle at offset 4 and gives 0 for a null CFont.
    /// </summary>
    internal static unsafe HFONT__* cfq(CFont* a)
    {
        int b;
        if ((a == null))
        {
            b = 0;
        }
        else
        {
            b = *((int*)(((int)a) + 4));
        }
        return (HFONT__*)b;
    }

    /// <summary>
    /// Reads the handle at offset 4 of any GDI object, with the same null rule as cfq.
    /// </summary>
    internal static unsafe void* cfr(global::CGdiObject* a)
    {
        int b;
        if ((a == null))
        {
            b = 0;
        }
        else
        {
            b = *((int*)(((int)a) + 4));
        }
        return ((void*)b);
    }

    /// <summary>
    /// Sends WM_SETFONT (48) with the font's handle. Through cfr, a null font sends a zero handle.
    /// bRedraw becomes the message's second parameter.
    /// </summary>
    internal static unsafe void cfs(global::CWnd* a, global::CFont* pFont, int bRedraw)
    {
        SendMessageW((*(int*)(((int)a) + 32)), 48, ((uint)global::Module1.cfr(((CGdiObject*)(pFont)))), bRedraw);
    }
	
    /// <summary>
    /// 92 is the size of LOGFONTW, so GetObjectW fills the whole structure from the font handle at
    /// offset 4.
    /// </summary>
    internal static unsafe int cft(global::CFont* a, global::tagLOGFONTW* pLogFont)
    {
        return GetObjectW((*(int*)(((int)a) + 4)), 92, ((void*)(pLogFont)));
    }

    /// <summary>
    /// The word at offset 4 of the module state is returned as the application object.
    /// </summary>
    internal static unsafe CWinApp* AfxGetApp()
    {
        return (CWinApp*)(*(int*)(((int)AfxGetModuleState()) + 4));
    }
	
    /// <summary>
    /// Sends WM_GETFONT (49) and passes the returned handle to dzr to get a CFont pointer.
    /// </summary>
    internal static unsafe global::CFont* cfu(CWnd* a)
    {
        return ((CFont*)(dzr(SendMessageW((*(int*)(((int)a) + 32))
                , 49, 0, 0))));
    }
	
    /// <summary>
    /// Hands out increasing numbers from the static adi and returns the value before the increment.
    /// With adi at 7 it returns 7 and leaves 8.
    /// </summary>
    internal static uint cfv()
    {
        global::Module1.adi = (global::Module1.adi + 1);
        return (global::Module1.adi - 1);
    }

    /// <summary>
    /// The embedded window of a dynamic dialog item starts at offset 4 of the item, and that window
    /// gets the font.
    /// </summary>
    internal static unsafe void cgc(global::VidLib.CDynDialogItemEx* a, global::CFont* pFont, int bRedraw)
    {
        global::Module1.cfs(((CWnd*)((((int)a) + 4))), pFont, bRedraw);
    }
	
    /// <summary>
    /// Links a dynamic dialog item to its data member. The item keeps the member's address at 128,
    /// the control ID at 96, a class code at 92 and the style at 100. An item whose address at 128
    /// is zero exchanges nothing.
    /// </summary>
    internal static unsafe void cgd(global::VidLib.CDynDialogItemEx* a, global::CDataExchange* pDX)
    {
        uint b = (*(uint*)(((int)a) + 128));
        if ((b != 0))
        {
            // Codes from 128 upward are the dialog-template class atoms: button 0x80, edit 0x81,
            // static 0x82, list box 0x83, scroll bar 0x84 and combo box 0x85. The remaining cases
            // map codes from 134 to 146, and any other code exchanges nothing.
            switch ((*(int*)(((int)a) + 92)) - 128)
            {
                case 0:
                {
                    uint c = (*(uint*)(((int)a) + 100));
                    // Button styles choose the exchange: the low bits 9 (BS_AUTORADIOBUTTON) give
                    // a radio index and 3 (BS_AUTOCHECKBOX) a check state. The radio test comes
                    // first, so a style such as 11 that matches both patterns is handled as a
                    // radio button. All other buttons are bound as controls.
                    if (((c & 9) == 9))
                    {
                        DDX_Radio(pDX, (*(int*)(((int)a) + 96)), b);
                    }
                    else
                    {
                        if (((c & 3) == 3))
                        {
                            DDX_Check(pDX, (*(int*)(((int)a) + 96)), b);
                        }
                        else
                        {
                            DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                        }
                    }
                    break;
                }

                case 1:
                {
                    // An edit control exchanges its text with the member at offset 128.
                    DDX_Text(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 2:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 3:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 4:
                {
                    // A scroll bar exchanges its position.
                    DDX_Scroll(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 5:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 6:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 7:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 8:
                {
                    // A slider exchanges its position.
                    DDX_Slider(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 9:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 10:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 11:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 12:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 13:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 14:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 15:
                {
                    // Both style branches end in the same DDX_DateTimeCtrl call.
                    if (((((*(int*)(((int)a) + 100)) & 9) == 9)))
                    {
                        DDX_DateTimeCtrl(pDX, (*(int*)(((int)a) + 96)), b);
                    }
                    else
                    {
                        DDX_DateTimeCtrl(pDX, (*(int*)(((int)a) + 96)), b);
                    }
                    break;
                }

                case 16:
                {
                    // A month calendar exchanges its selected date.
                    DDX_MonthCalCtrl(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 17:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                case 18:
                {
                    DDX_Control(pDX, (*(int*)(((int)a) + 96)), b);
                    break;
                }

                default:
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Casts the gx pointer to gz and forwards to cgn.
    /// </summary>
    internal static unsafe void cgj(VidLib.gx* a)
    {
        cgn((VidLib.gz*)(a));
    }
	
    /// <summary>
    /// Casts the gy pointer to ha and forwards to cgp.
    /// </summary>
    internal static unsafe void cgk(VidLib.gy* a)
    {
        cgp(((VidLib.ha*)(a)));
    }
	
    /// <summary>
    /// Index i counts UTF-16 characters, so it is doubled to a byte offset into the buffer at
    /// offset 28. No bounds are checked.
    /// </summary>
    internal static unsafe char* cgw(VidLib.bq* a, int i)
    {
        return ((char*)((i * 2) + (*(int*)(((int)a) + 28))));
    }
	
    /// <summary>
    /// Appends one 32-byte entry and returns its index. If the count has reached the capacity or
    /// there is no buffer, ckc grows the array by the step stored at offset 20. Example: count 4,
    /// capacity 4, step 8 calls ckc with 12, copies b into slot 4 through buq and returns 4.
    /// </summary>
    internal static unsafe uint cha(VidLib.gw* a, VidLib.eb* b)
    {
        (*(sbyte*)(((int)a) + 12)) = 0;
        uint c;
        uint e = (*(uint*)(((int)a) + 24));
        if (((e <= (*(uint*)(((int)a) + 16)))
                    || ((*(int*)(((int)a) + 28)) == 0)))
        {
            ckc(a, ((*(uint*)(((int)a) + 20)) + e));
        }
        c = (*(uint*)(((int)a) + 16));
        int i;
        i = ((((int)c) * 32) + (*(int*)(((int)a) + 28)));
        (*(int*)(((int)a) + 16)) = ((int)(c + 1));
        buq((VidLib.eb*)i, b);
        return ((*(uint*)(((int)a) + 16)) - 1);
    }
	
    /// <summary>
    /// Stores a copy of the entry at index i, where a negative i counts back from the count through
    /// ckb. An index at or past the count raises the count to index+1. Example: count 3, capacity
    /// 4, step 8, i 5 grows the array to 14, sets the count to 6 and writes slot 5.
    /// </summary>
    internal static unsafe void chd(VidLib.gw* a, int i, VidLib.eb* __unnamed001)
    {
        uint b = (*(uint*)(((int)a) + 16));
        if ((ckb(((VidLib.hd*)(a)), i) >= b))
        {
            // Growth happens when index+1 reaches the capacity. The new size is the step plus the
            // index plus one, so the target slot always fits.
            if (((ckb(((VidLib.hd*)(a)), i) + 1) >= (*(uint*)(((int)a) + 24))))
            {
                ckc(a, ((*(uint*)(((int)a) + 20)) + (ckb(((VidLib.hd*)(a)), i) + 1)));
            }
            (*(int*)(((int)a) + 16)) = ((int)(ckb(((VidLib.hd*)(a)), i) + 1));
        }
        buq((VidLib.eb*)(((int)(ckb(((VidLib.hd*)(a)), i) * 32)) + (*(int*)(((int)a) + 28))), __unnamed001);
    }
	
    /// <summary>
    /// Returns the address of entry i in the 32-byte buffer after ckb resolves a negative index;
    /// the count is not checked.
    /// </summary>
    internal static unsafe VidLib.eb* chq(VidLib.gw* a, int i)
    {
        return ((VidLib.eb*)(((int)(ckb(((VidLib.hd*)(a)), i) * 32)) + (*(int*)(((int)a) + 28))));
    }
	
    /// <summary>
    /// Gives the raw buffer pointer, which is null while the array is empty.
    /// </summary>
    internal static unsafe VidLib.eb* chr(VidLib.gw* a)
    {
        return (VidLib.eb*)(*(int*)(((int)a) + 28));
    }
	
    /// <summary>
    /// The 8-byte-entry version of chd: it resolves a negative i against the count inline, grows
    /// through cla, and copies the entry with cjt.
    /// </summary>
    internal static unsafe void chw(VidLib.hf* a, int i, VidLib.hg* __unnamed001)
    {
        int l;
        if ((i < 0))
        {
            l = ((*(int*)(((int)a) + 16)) + i);
        }
        else
        {
            l = i;
        }
        int b = (*(int*)(((int)a) + 16));
        // The unsigned comparison decides whether the resolved index lies at or past the count;
        // only then can the count change.
        if ((((uint)(l)) >= ((uint)(b))))
        {
            int c;
            if ((((uint)((l + 1))) >= ((uint)(*(uint*)(((int)a) + 24)))))
            {
                int e;
                if ((i < 0))
                {
                    e = (b + i);
                }
                else
                {
                    e = i;
                }
                cla(a, ((uint)((e + (*(int*)(((int)a) + 20)) + 1))));
            }
            if ((i < 0))
            {
                c = ((*(int*)(((int)a) + 16)) + i);
            }
            else
            {
                c = i;
            }
            (*(int*)(((int)a) + 16)) = (c + 1);
        }
        int n;
        if ((i < 0))
        {
            n = ((*(int*)(((int)a) + 16)) + i);
        }
        else
        {
            n = i;
        }
        // cjt first frees the target slot's buffer, so the slot has to hold a valid or zeroed
        // entry.
        cjt((VidLib.hg*)((n * 8) + (*(int*)(((int)a) + 28))), __unnamed001);
    }

    /// <summary>
    /// Empties the array. When the flag at offset 4 is zero, every allocated slot up to the
    /// capacity is first cleared with cju. The buffer goes to clc, and pointer, count and capacity
    /// all become zero, so a second call only does the zeroing.
    /// </summary>
    internal static unsafe void chz(VidLib.hf* a)
    {
        if ((*(int*)(((int)a) + 28) != 0))
        {
            if (((*(byte*)(((int)a) + 4))) == 0)
            {
                uint b;
                b = 0;
                if ((b < (*(uint*)(((int)a) + 24))))
                {
                    do
                    {
                        cju((VidLib.hg*)(((int)(b * 8)) + (*(int*)(((int)a) + 28))));
                        b = (b + 1);
                    }
                    while ((b < (*(uint*)(((int)a) + 24))));
                }
            }
            clc((*(int*)(((int)a) + 28)), (*(uint*)(((int)a) + 24)));
        }
        (*(int*)(((int)a) + 28)) = 0;
        (*(int*)(((int)a) + 16)) = 0;
        (*(int*)(((int)a) + 24)) = 0;
    }
	
    /// <summary>
    /// Returns the address of the 8-byte entry i, resolving a negative i against the count.
    /// Example: count 10 and i -1 give slot 9.
    /// </summary>
    internal static unsafe VidLib.hg* cij(VidLib.hf* a, int i)
    {
        int b;
        if ((i < 0))
        {
            b = ((*(int*)(((int)a) + 16)) + i);
        }
        else
        {
            b = i;
        }
        return ((VidLib.hg*)((b * 8) + (*(int*)(((int)a) + 28))));
    }
	
    /// <summary>
    /// Gives the raw entry buffer of the hf array.
    /// </summary>
    internal static unsafe VidLib.hg* cik(VidLib.hf* a)
    {
        return (VidLib.hg*)(*(int*)(((int)a) + 28));
    }
	
    /// <summary>
    /// The same set-at-index logic as chw, on the hj array with hk entries, clw for growth and cjw
    /// for the copy.
    /// </summary>
    internal static unsafe void cis(VidLib.hj* a, int i, VidLib.hk* __unnamed001)
    {
        int l;
        if ((i < 0))
        {
            l = ((*(int*)(((int)a) + 16)) + i);
        }
        else
        {
            l = i;
        }
        int b = (*(int*)(((int)a) + 16));
        if ((((uint)(l)) >= ((uint)(b))))
        {
            int c;
            if ((((uint)((l + 1))) >= ((uint)(*(uint*)(((int)a) + 24)))))
            {
                int e;
                if ((i < 0))
                {
                    e = (b + i);
                }
                else
                {
                    e = i;
                }
                clw(a, ((uint)((e + (*(int*)(((int)a) + 20)) + 1))));
            }
            if ((i < 0))
            {
                c = ((*(int*)(((int)a) + 16)) + i);
            }
            else
            {
                c = i;
            }
            (*(int*)(((int)a) + 16)) = (c + 1);
        }
        int n;
        if ((i < 0))
        {
            n = ((*(int*)(((int)a) + 16)) + i);
        }
        else
        {
            n = i;
        }
        cjw((VidLib.hk*)((n * 8) + (*(int*)(((int)a) + 28))), __unnamed001);
    }

    /// <summary>
    /// The hj version of chz, clearing each slot with cjx and releasing the buffer through cly.
    /// </summary>
    internal static unsafe void civ(VidLib.hj* a)
    {
        if ((*(int*)(((int)a) + 28) != 0))
        {
            if (((*(byte*)(((int)a) + 4))) == 0)
            {
                uint b;
                b = 0;
                if ((b < (*(uint*)(((int)a) + 24))))
                {
                    do
                    {
                        cjx((VidLib.hk*)(((int)(b * 8)) + (*(int*)(((int)a) + 28))));
                        b = (b + 1);
                    }
                    while ((b < (*(uint*)(((int)a) + 24))));
                }
            }
            cly((*(int*)(((int)a) + 28)), (*(uint*)(((int)a) + 24)));
        }
        (*(int*)(((int)a) + 28)) = 0;
        (*(int*)(((int)a) + 16)) = 0;
        (*(int*)(((int)a) + 24)) = 0;
    }
	
    /// <summary>
    /// The hj version of cij, returning entry i with a negative index counted from the end.
    /// </summary>
    internal static unsafe VidLib.hk* cjf(VidLib.hj* a, int i)
    {
        int b;
        if ((i < 0))
        {
            b = ((*(int*)(((int)a) + 16)) + i);
        }
        else
        {
            b = i;
        }
        return ((VidLib.hk*)((b * 8) + (*(int*)(((int)a) + 28))));
    }
	
    /// <summary>
    /// Gives the raw entry buffer of the hj array.
    /// </summary>
    internal static unsafe VidLib.hk* cjg(VidLib.hj* a)
    {
        return (VidLib.hk*)(*(int*)(((int)a) + 28));
    }

    /// <summary>
    /// Assigns o to a. It frees a's pair buffer, resets its count and pointer to zero, and then
    /// appends each of o's 36-byte pairs through cjv. As a result, a's capacity follows cjv's steps
    /// of five rather than o's.
    /// </summary>
    internal static unsafe VidLib.hg* cjt(VidLib.hg* a, VidLib.hg* o)
    {
        free((void*)(*(int*)(((int)a) + 4)));
        (*(int*)(((int)a) + 4)) = 0;
        (*(int*)(((int)a) + 0)) = 0;

        int b;
        uint c = 0;
        if (0 < (*(uint*)(((int)o) + 0)))
        {
            global::VidLib.hg* e;
            e = (global::VidLib.hg*)(((int)o) + 4);
            b = 0;
            do
            {
                cjv(a, (VidLib.hb.Pair*)(b + (*(int*)(((int)e) + 0))));
                c = (c + 1);
                b = (b + 36);
            }
            while ((c < (*(uint*)(((int)o) + 0))));
        }

        return a;
    }
	
    /// <summary>
    /// Runs cms on each pair in use and then frees the pair buffer. Count and pointer keep their
    /// old values, so the caller has to reset or discard the entry.
    /// </summary>
    internal static unsafe void cju(global::VidLib.hg* a)
    {
        int b;

        uint c = 0;
        if (((c) < (*(uint*)(((int)a) + 0))))
        {
            global::VidLib.hg* e;
            e = (global::VidLib.hg*)(((int)a) + 4);
            b = 0;
            do
            {
                cms(((*(int*)(((int)e) + 0)) + b), 0);
                c = (c + 1);
                b = (b + 36);
            } while ((c < (*(uint*)(((int)a)))));
        }
        free((void*)(*(int*)(((int)a) + 4)));
    }
	
    /// <summary>
    /// Appends a pair and returns its index. The buffer grows in steps of five pairs, each 36
    /// bytes, whenever the count is a multiple of five, zero included. Example: count 5 reallocates
    /// to 360 bytes, prepares slots 5 to 9 with cmq, copies e into slot 5 and returns 5.
    /// </summary>
    internal static unsafe uint cjv(VidLib.hg* a, VidLib.hb.Pair* e)
    {
        uint b;
        uint c = (*(uint*)(((int)a) + 0));

        int i;
        if (((c % 5) == 0))
        {
            (*(int*)(((int)a) + 4)) = (int)realloc((void*)(*(int*)(((int)a) + 4)), ((c + 5) * 36));
            // The count is read again after realloc. Only the new tail slots from the old count to
            // count+5 are set up, because slots below the count still hold live pairs.
            c = (*(uint*)(((int)a) + 0));
            b = c;
            if ((b < (c + 5)))
            {
                i = (((int)b) * 36);
                do
                {
                    cmq((*(int*)(((int)a) + 4)) + i);
                    b = (b + 1);
                    i = (i + 36);
                } while ((b < ((*(uint*)(((int)a))) + 5)));
            }
        }

        uint l = (*(uint*)(((int)a) + 0));
        int n;
        n = ((((int)l) * 36) + (*(int*)(((int)a) + 4)));
        (*(int*)(((int)a) + 0)) = ((int)(l + 1));
        cjz((VidLib.hb.Pair*)n, e);
        return (((*(uint*)(((int)a) + 0)) - 1));
    }
	
    /// <summary>
    /// The hk version of cjt: it frees a's buffer, resets it, and appends each of o's 36-byte pairs
    /// through cjy.
    /// </summary>
    internal static unsafe VidLib.hk* cjw(VidLib.hk* a, VidLib.hk* o)
    {
        free((void*)(*(int*)(((int)a) + 4)));
        (*(int*)(((int)a) + 4)) = 0;
        (*(int*)(((int)a) + 0)) = 0;

        int b;
        uint c = 0;
        if ((c < (*(uint*)(((int)o) + 0))))
        {
            global::VidLib.hk* e;
            e = (global::VidLib.hk*)(((int)o) + 4);
            b = 0;
            do
            {
                cjy(a, (VidLib.hc.Pair*)((*(int*)(((int)e) + 0)) + b));
                c = (c + 1);
                b = (b + 36);
            } while ((c < (*(uint*)(((int)o)))));
        }

        return a;
    }
	
    /// <summary>
    /// The hk version of cju, clearing each pair with cmt before freeing the buffer.
    /// </summary>
    internal static unsafe void cjx(global::VidLib.hk* a)
    {
        int b;

        uint c = 0;
        if (((c) < (*(uint*)(((int)a)))))
        {
            global::VidLib.hk* e;
            e = (global::VidLib.hk*)(((int)a) + 4);
            b = 0;
            do
            {
                cmt(((*(int*)(((int)e) + 0)) + b), 0);
                c = (c + 1);
                b = (b + 36);
            } while ((c < (*(uint*)(((int)a)))));
        }
        free((void*)(*(int*)(((int)a) + 4)));
    }

    /// <summary>
    /// The hk version of cjv, growing in steps of five pairs and setting up new slots with cmr.
    /// </summary>
    internal static unsafe uint cjy(VidLib.hk* a, VidLib.hc.Pair* e)
    {
        uint b;
        uint c = (*(uint*)(((int)a) + 0));

        int i;
        if (((c % 5) == 0))
        {
            (*(int*)(((int)a) + 4)) = (int)realloc((void*)(*(int*)(((int)a) + 4)), ((c + 5) * 36));
            c = (*(uint*)(((int)a) + 0));
            b = c;
            if ((b < (c + 5)))
            {
                i = (((int)b) * 36);
                do
                {
                    cmr((*(int*)(((int)a) + 4)) + i);
                    b = (b + 1);
                    i = (i + 36);
                } while ((b < ((*(uint*)(((int)a))) + 5)));
            }
        }

        uint l = (*(uint*)(((int)a) + 0));
        int n;
        n = ((((int)l) * 36) + (*(int*)(((int)a) + 4)));
        (*(int*)(((int)a) + 0)) = ((int)(l + 1));
        cka((VidLib.hc.Pair*)n, e);
        return (((*(uint*)(((int)a) + 0)) - 1));
    }
	
    /// <summary>
    /// Copies a pair as its 32-byte eb part through buq plus the int at offset 32, which gives the
    /// 36-byte stride that cjv uses.
    /// </summary>
    internal static unsafe VidLib.hb.Pair* cjz(VidLib.hb.Pair* a, VidLib.hb.Pair* p)
    {
        buq(((VidLib.eb*)(a)), ((VidLib.eb*)(p)));
        (*(int*)(((int)a) + 32)) = (*(int*)(((int)p) + 32));
        return (a);
    }
	
    /// <summary>
    /// The same two-part pair copy as cjz, for hc pairs.
    /// </summary>
    internal static unsafe VidLib.hc.Pair* cka(VidLib.hc.Pair* a, VidLib.hc.Pair* p)
    {
        buq(((VidLib.eb*)(a)), ((VidLib.eb*)(p)));
        (*(int*)(((int)a) + 32)) = (*(int*)(((int)p) + 32));
        return (a);
    }
	
    /// <summary>
    /// Turns a possibly negative index into an absolute one by adding the count at offset 16.
    /// Example: count 6 and -2 give 4. The result is not range-checked.
    /// </summary>
    internal static unsafe uint ckb(VidLib.hd* a, int b)
    {
        int c;
        if ((b < 0))
        {
            c = ((*(int*)(((int)a) + 16)) + b);
        }
        else
        {
            c = b;
        }
        return (((uint)(c)));
    }

    /// <summary>
    /// The 32-byte-entry version of cef. It allocates newSize slots with cmy and, when the flag is
    /// zero, sets up each slot with ckj, stepping 32 bytes at a time.
    /// </summary>
    internal static unsafe void ckd(VidLib.gw* a, uint newSize)
    {
        (*(uint*)(((int)a) + 24)) = newSize;
        if ((newSize == 0))
        {
            (*(int*)(((int)a) + 28)) = 0;
        }
        else
        {
            (*(int*)(((int)a) + 28)) = (int)cmy(newSize, 0, 742);
            if ((((*(byte*)(((int)a) + 4))) == 0)
                        && (0 < (int)newSize))
            {
                uint b;
                int c = 0;
                b = newSize;
                do
                {
                    ckj((VidLib.eb*)(((*(int*)(((int)a) + 28))) + c));
                    c = (c + 32);
                    b = (b - 1);
                }
                while ((b > 0));
            }
        }
    }

    /// <summary>
    /// The gw version of cei, putting ahx instead of ace into offset 8 and zeroing the other
    /// fields.
    /// </summary>
    internal static unsafe void ckh(VidLib.gw* a)
    {
        (*(int*)(((int)a) + 8)) = ahx;
        (*(sbyte*)(((int)a) + 4)) = 0;
        (*(sbyte*)(((int)a) + 13)) = 0;
        (*(sbyte*)(((int)a) + 12)) = 0;
        (*(int*)(((int)a) + 28)) = 0;
        (*(int*)(((int)a) + 24)) = 0;
        (*(int*)(((int)a) + 16)) = 0;
    }
	
    /// <summary>
    /// Sets up an eb in place through dec; null is ignored.
    /// </summary>
    internal static unsafe void ckj(VidLib.eb* pointer)
    {
        global::VidLib.eb* a = pointer;
        bool b = (false);
		try {
			if ((pointer == null))
			{
				b = (true);
			}
			else
			{
				dec(pointer);
				b = (true);
			}
		}
		finally {
			if ((!b))
			{
				delete(a, pointer);
			}
		}
    }
	
    /// <summary>
    /// Passes the 32 bytes of an eb to dnv, as cdq does for 8-byte entries.
    /// </summary>
    internal static unsafe uint ckn(VidLib.eb* item)
    {
        return dnv(((byte*)(item)), 32);
    }
	
    /// <summary>
    /// The same take-one-if-positive counter at offset 8 as cdu.
    /// </summary>
    internal static unsafe bool ckr(VidLib.hn* a)
    {
        int b = (*(int*)(((int)a) + 8));
        if ((b > 0))
        {
            (*(int*)(((int)a) + 8)) = (b - 1);
            return (true);
        }
        return (false);
    }
	
    /// <summary>
    /// Reads the counter that ckr decrements.
    /// </summary>
    internal static unsafe int ckw(VidLib.hn* a)
    {
        return ((*(int*)(((int)a) + 8)));
    }
	
    /// <summary>
    /// Appends an hg entry and returns its index. This has the same growth rule as cha, with cla as
    /// the resize routine. The new slot passes through cjt, which frees the slot's old pair buffer;
    /// cla's clf leaves it null.
    /// </summary>
    internal static unsafe uint cky(VidLib.hf* a, VidLib.hg* b)
    {
        (*(sbyte*)(((int)a) + 12)) = 0;
        uint c;
        uint e = (*(uint*)(((int)a) + 24));
        if (((e <= (*(uint*)(((int)a) + 16)))
                    || ((*(int*)(((int)a) + 28)) == 0)))
        {
            cla(a, ((*(uint*)(((int)a) + 20)) + e));
        }
        c = (*(uint*)(((int)a) + 16));
        int i;
        i = ((((int)c) * 8) + (*(int*)(((int)a) + 28)));
        (*(int*)(((int)a) + 16)) = ((int)(c + 1));
        cjt((VidLib.hg*)i, b);
        return ((*(uint*)(((int)a) + 16)) - 1);
    }
	
    /// <summary>
    /// Sets the count to newLen. The capacity is raised to exactly newLen when it is too small and
    /// is never lowered. Slots between the old and new count hold whatever cla or earlier use left
    /// there.
    /// </summary>
    internal static unsafe void ckz(VidLib.hf* a, uint newLen)
    {
        if (((*(uint*)(((int)a) + 24)) < newLen))
        {
            cla(a, newLen);
        }
        (*(int*)(((int)a) + 16)) = ((int)(newLen));
    }
    internal static unsafe void cla(VidLib.hf* a, uint newSize)
    {
        global::VidLib.hf* b;
        global::VidLib.hf* c;

        uint e, i;
        uint l;

        // if this isn't a POD type, we'll invoke destructors when shrinking
        if (((*(byte*)(((int)a) + 4)) == 0))
        {
            // Slots from newSize up to the old capacity are cleared with cju, which frees their
            // pair buffers.
            i = newSize;

            if (((int)newSize < (*(int*)(((int)a) + 24))))
            {
                global::VidLib.hf* n;
                n = (global::VidLib.hf*)(((int)a) + 28);
                do
                {
                    cju((VidLib.hg*)(((int)(i * 8)) + (*(int*)(n))));
                    i = (i + 1);
                }
                while (((int)i < (*(int*)(((int)a) + 24))));
            }
        }

        // Zero releases the buffer through clc and leaves it null; any other size goes to cnj
        // along with the old capacity.
        if ((newSize == 0))
        {
            c = (global::VidLib.hf*)(((int)a) + 24);
            b = (global::VidLib.hf*)(((int)a) + 28);
            clc((*(int*)(b)), (*(uint*)(c)));
            (*(int*)(b)) = 0;
        }
        else
        {
            c = (global::VidLib.hf*)(((int)a) + 24);
            b = (global::VidLib.hf*)(((int)a) + 28);
            (*(int*)(b)) = (int)cnj((*(int*)(b)), newSize, (*(uint*)(c)), 764);
        }

        // The capacity field still holds the old size here, and marks the first slot that needs
        // clf.
        if ((*(int*)(b)) != 0)
        {
            l = (*(uint*)(c));
        }
        else
        {
            l = 0;
        }

        // if this isn't a POD type, we'll invoke constructors when growing
        if ((*(byte*)(((int)a) + 4)) == 0)
        {
            e = l;
            if (((int)l < (int)newSize))
            {
                do
                {
                    clf((VidLib.hg*)(((int)(e * 8)) + (*(int*)(b))));
                    e = (e + 1);
                } while (((int)e < (int)newSize));
            }
        }

        (*(uint*)(c)) = newSize;
        // The count is clipped so it never exceeds the new capacity.
        if (((*(uint*)(((int)a) + 16)) > newSize))
        {
            (*(int*)(((int)a) + 16)) = ((int)(newSize));
        }
    }
    /// <summary>
    /// Clears one hg slot through cju.
    /// </summary>
    internal static unsafe void cle(VidLib.hg* pointer)
    {
			cju(pointer);
    }
    /// <summary>
    /// Sets an hg slot to count 0 and a null buffer, the state that cjv and cjt's free rely on.
    /// </summary>
    internal static unsafe void clf(VidLib.hg* pointer)
    {
        global::VidLib.hg* a = (pointer);
        bool b = (false);
		try {
			if ((pointer == null))
			{
				b = (true);
			}
			else
			{
				(*(int*)(pointer)) = 0;
				(*(int*)(((int)pointer) + 4)) = 0;
				b = (true);
			}
		}
		finally {
			if ((!b))
			{
				delete(a, pointer);
			}
		}
    }
    /// <summary>
    /// Passes the 8 bytes of an hg entry to dnv.
    /// </summary>
    internal static unsafe uint clj(VidLib.hg* item)
    {
        return dnv(((byte*)(item)), 8);
    }
	
    /// <summary>
    /// The same take-one-if-positive counter at offset 8, on an hp object.
    /// </summary>
    internal static unsafe bool cln(VidLib.hp* a)
    {
        int b = (*(int*)(((int)a) + 8));
        if ((b > 0))
        {
            (*(int*)(((int)a) + 8)) = (b - 1);
            return (true);
        }
        return (false);
    }
	
    /// <summary>
    /// Reads the counter that cln decrements.
    /// </summary>
    internal static unsafe int cls(VidLib.hp* a)
    {
        return ((*(int*)(((int)a) + 8)));
    }
	
    /// <summary>
    /// Appends an hk entry to an hj array, with the same growth rule as cky, using clw to resize
    /// and cjw to copy. Returns the new index.
    /// </summary>
    internal static unsafe uint clu(VidLib.hj* a, VidLib.hk* b)
    {
        (*(sbyte*)(((int)a) + 12)) = 0;
        uint c;
        uint e = (*(uint*)(((int)a) + 24));
        if (((e <= (*(uint*)(((int)a) + 16)))
                    || ((*(int*)(((int)a) + 28)) == 0)))
        {
            clw(a, ((*(uint*)(((int)a) + 20)) + e));
        }
        c = (*(uint*)(((int)a) + 16));
        int i;
        i = ((((int)c) * 8) + (*(int*)(((int)a) + 28)));
        (*(int*)(((int)a) + 16)) = ((int)(c + 1));
        cjw((VidLib.hk*)i, b);
        return ((*(uint*)(((int)a) + 16)) - 1);
    }
	
    /// <summary>
    /// The hj version of ckz: it raises the capacity to exactly newLen only if needed and then sets
    /// the count.
    /// </summary>
    internal static unsafe void clv(VidLib.hj* a, uint newLen)
    {
        if (((*(uint*)(((int)a) + 24)) < newLen))
        {
            clw(a, newLen);
        }
        (*(int*)(((int)a) + 16)) = ((int)(newLen));
    }

    }
