// Stands in for the suite's document-management enums that Tools.ProgressAndDetach.cs names; values are the numbers the CBS tables store.
namespace DMS
{
    public class CBS
    {
        /// <summary>CBS_ITEM_CERTIFICATES / CBS_NODE_CERTIFICATES.CERT_STATUS: 0 planned, 2 attached, 3 punched.</summary>
        public enum eCertStatus { No = 0, Yes = 2, CatCBothYesN = 3 }

        /// <summary>CBS_LEVELS.NODE_STATUS: 0 created, 1 processing, 2 completed.</summary>
        public enum eCertificateStatus { NotCompleted = 0, Partial = 1, Complete = 2 }

        /// <summary>CBS_LEVELS.NODE_TYPE: 0 level, 1 group, 2 item.</summary>
        public enum eNodeTypes { Bom = 0, Assembly = 1, Items = 2 }

        /// <summary>CBS_LEVELS.LINK_REF_TYPE: 0 own row, 1 reference.</summary>
        public enum eLinkRefTypes { BomLevels = 0, Items = 1 }

        /// <summary>CBS_ITEM_CERT_ATTACHMENTS.ATTACH_TYPE: 2 is a certificate (1 punch list, 3 related document).</summary>
        public enum eAttachmentType { Attachment = 2 }
    }

    public class Certificates
    {
        /// <summary>CBS_CERTIFICATE_ICLASS_LINK.CERT_REFERENCE_TYPE: 1 multiple (grouping), 0 single.</summary>
        public enum CertRefType { Grouping = 1 }
    }
}

namespace Nucleus_Gateway
{
    public enum RetVal { SUCCESS = 1 }
}
