// Replacement for the COM interop assembly of the Windows MLang library (mlang.dll): only the
// declarations that encoding detection calls. Windows does the work; where COM or MLang is missing,
// creating CMultiLanguageClass throws.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace MultiLanguage
{
    /// <summary>
    /// The flags of IMultiLanguage2::DetectCodepageInIStream.
    /// </summary>
    public enum MLDETECTCP
    {
        MLDETECTCP_NONE = 0,
        MLDETECTCP_7BIT = 1,
        MLDETECTCP_8BIT = 2,
        MLDETECTCP_DBCS = 4,
        MLDETECTCP_HTML = 8,
        MLDETECTCP_NUMBER = 16
    }

    /// <summary>
    /// One detected code page with its confidence.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DetectEncodingInfo
    {
        public uint nLangID;
        public uint nCodePage;
        public int nDocPercent;
        public int nConfidence;
    }

    [ComImport]
    [Guid("DCCFC164-2B38-11D2-B7EC-00C04F8F5D9A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMultiLanguage2
    {
        /// <summary>
        /// Stands for the 18 methods that precede DetectCodepageInIStream in the interface's vtable.
        /// </summary>
        void _VtblGap1_18();

        void DetectCodepageInIStream(MLDETECTCP dwFlag, uint dwPrefWinCodePage, [MarshalAs(UnmanagedType.Interface)] IStream pstmIn, ref DetectEncodingInfo lpEncoding, ref int pnScores);
    }

    [ComImport]
    [Guid("275C23E2-3747-11D0-9FEA-00AA003F8646")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CMultiLanguageClass : IMultiLanguage2
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void _VtblGap1_18();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void DetectCodepageInIStream(MLDETECTCP dwFlag, uint dwPrefWinCodePage, [MarshalAs(UnmanagedType.Interface)] IStream pstmIn, ref DetectEncodingInfo lpEncoding, ref int pnScores);
    }
}
