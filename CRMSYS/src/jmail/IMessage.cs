/*
 * Declares a COM mail message interface whose members the runtime routes to an external COM object
 * by the DispId on each. Callers set sender, subject, body, charset and server credentials, add
 * recipients and attachments, then call Send and Close.
 */
namespace jmail
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ComImport, TypeIdentifier marks this as an embedded interop type, so the runtime
    /// matches it to other copies by this GUID, which must stay unchanged.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("3A037057-57F0-4904-A1E0-AD0EA2FB564E")]
    public interface IMessage
    {
        /// <summary>
        /// Each DispId must equal the component's dispatch ID, or the call reaches a different
        /// member. String values cross as BSTR in both directions.
        /// </summary>
        [DispId(24)]
        string Subject { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
        
        [DispId(25)]
        string From { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
        
        [DispId(27)]
        string Body { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
        
        /// <summary>
        /// Returns the component's bool result; enque is marked Optional.
        /// </summary>
        [DispId(1)]
        bool Send([In, MarshalAs(UnmanagedType.BStr)] string mailServer, [In, Optional] bool enque);
        
        [DispId(19)]
        string Charset { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
        
        [DispId(32)]
        bool Logging { get; [param: In] set; }
        
        [DispId(34)]
        void Close();
        
        [DispId(38)]
        bool Silent { get; [param: In] set; }
        
        [DispId(54)]
        void AddRecipient([In, MarshalAs(UnmanagedType.BStr)] string emailAddress, [In, Optional, MarshalAs(UnmanagedType.BStr)] string recipientName, [In, Optional, MarshalAs(UnmanagedType.BStr)] string PGPKey);
        
        /// <summary>
        /// The returned string comes back as a BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x43)]
        string AddAttachment([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, Optional] bool isInline, [In, Optional, MarshalAs(UnmanagedType.BStr)] string ContentType);
        
        [DispId(0x47)]
        string MailServerUserName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
        
        [DispId(0x48)]
        string MailServerPassWord { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] [param: In] set; }
    }
}
