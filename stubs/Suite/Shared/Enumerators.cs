// Stands in for the suite's shared enumerations (Shared.Enumerators, Shared.NucleusEnumerators); values are the numbers the tables store.
namespace Shared
{
    public class Enumerators
    {
        public enum FormID { CLASS_CAUSE = 1, CertificationClassMaster = 2, frmSelectCharacteristics = 3, frmSelectDiscipline = 4 }
        public enum LogOperations { INSERT_OCCURED = 1, UPDATE_OCCURED = 2, DELETE_OCCURED = 3 }
        /// <summary>Module ids: NGEN_TEMPLATE_MASTER.MODULE_ID and SEC_MODULE_USER(_GRP).MODULE_ID (the SQL in src writes 17).</summary>
        public enum Modules { CBS = 17 }
        /// <summary>Object types of GENEALOGY and of the activity log.</summary>
        public enum Objects { CBS = 1, Document = 2, Item = 3, ItemClass = 4 }
        public enum ChildProgram { ITEM_CHAR = 1 }
    }

    /// <summary>
    /// The suite's enumerations of objects and states. A class rather than a namespace, so that files with
    /// `using Shared;` reach NucleusEnumerators.X (a file that imports its members writes `using static`).
    /// </summary>
    public class NucleusEnumerators
    {
        /// <summary>Securable objects of the suite (rights are kept per object); 17 is the CBS module.</summary>
        public enum Nucleus_Objects
        {
            CPM_ORDERS_SYSTEM = 1, Cost_Of_Quality = 2, DOCUMENT_MASTER = 3, MaterialMaster = 4, ChangeRequest = 5,
            CRMS = 6, CBSDossier = 7, CREATE_DRAWING = 8, CBS = 17
        }

        public enum ReturnCode_Nucleus { Failure = -1, Success = 1 }

        /// <summary>Child programs of the CBS object.</summary>
        public enum CBSMODULES { CBS_CERTIFICATION_BREAKDOWN_MASTER = 1 }

        /// <summary>The CBS object (same number as Nucleus_Objects.CBS); its child program CLASSIFICATION.</summary>
        public enum CertificationBreakdownStructure { CLASSIFICATION = 17 }
        public enum CertificationBreakdownStructureStates { AddClassification = 2 }

        /// <summary>Integration types passed to UPDATE_LEVEL_FIELDS.</summary>
        public enum IntegrationTypes { DOCUMENT = 1 }

        /// <summary>Workflow status of DOC_INFO rows.</summary>
        public enum WFStatusIDS { CREATED = 0, APPROVED = 1 }

        public class CBS
        {
            /// <summary>CBS_ITEM_CERT_ATTACHMENTS.ATTACH_TYPE: 1 punch list file, 2 certificate file, 3 related document.</summary>
            public enum AttachmentType { PunchList = 1, SpecialRequest = 2, RelatedDocument = 3 }
            /// <summary>CBS_LEVELS.NODE_TYPE.</summary>
            public enum CBSNodeType { Level = 0, Group = 1, Item = 2 }
            /// <summary>CBS_CERTIFICATE_ICLASS_LINK.CERT_REFERENCE_TYPE: 0 single (item), 1 multiple (library).</summary>
            public enum CertificateReferenceType { Item = 0, CertificateLibrary = 1 }
            /// <summary>CERT_STATUS: 0 planned, 1 printed, 2 attached, 3 punched.</summary>
            public enum CertificateStatus { Initialised = 0, Printed = 1, Closed = 2, PunchListed = 2, NotClosed = 3 }
            /// <summary>Node type passed to UpdateNodePercentage for an item.</summary>
            public enum CertificateType { Level = 0, Group = 1, Item = 2 }
            /// <summary>CERT_STATUS of an attached certificate.</summary>
            public enum Status { Open = 0, Closed = 2 }
        }

        public class Document
        {
            /// <summary>FILE_INDEX.FILE_TYPE of a stored file.</summary>
            public enum DocumentType { FILE = 1, File = 1, ProgressAttachment = 2, SCADA_MEDIA = 3, Item_Class_Icon = 4 }
        }
    }
}
