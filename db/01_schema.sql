-- The module's own tables (MariaDB 10.11, lower_case_table_names=1): the CBS_* tables and CBS_COUNTERS,
-- with the columns that the SQL in src/ reads and writes, and the rows the module needs to start.
-- No foreign keys: the code deletes in its own order. Columns an INSERT in src may leave out are nullable.
-- Codes used in the columns (from src): NODE_TYPE 0 level, 1 group, 2 item; LINK_REF_TYPE 0 own row,
-- 1 reference (the same NODE_ID placed under another parent); CERT_STATUS 0 planned, 1 printed,
-- 2 attached (complete), 3 punched; ATTACH_TYPE 1 punch list, 2 certificate, 3 related document;
-- NODE_STATUS 0 created, 1 processing, 2 completed. Percentages are whole numbers (src reads them with
-- Convert.ToInt32).

-- One row per CBS.
CREATE TABLE CBS_HEADER (
  CBS_ID          INT NOT NULL PRIMARY KEY,
  CBS_REF_NO      VARCHAR(100),
  CBS_NAME        VARCHAR(255),
  CBS_STATUS      INT DEFAULT 0,
  REMARKS         TEXT,
  ORDER_ID        INT,
  CREATED_BY      VARCHAR(50),
  CREATED_ON      DATETIME,
  LAST_EDITED_BY  VARCHAR(50),
  LAST_EDITED_ON  DATETIME,
  LOCKED_BY       VARCHAR(50) DEFAULT '',
  LOCKED_ON       VARCHAR(30) DEFAULT ''          -- '' means unlocked (src writes '' to release)
);

-- The tree: one row per placement of a node (a referenced item has one row per parent).
CREATE TABLE CBS_LEVELS (
  CBS_LEVELS_ID       INT NOT NULL PRIMARY KEY,
  NODE_ID             INT NOT NULL,
  CBS_ID              INT NOT NULL,
  PARENT_NODE_ID      INT,                          -- -1 for the root
  NODE_CODE           VARCHAR(400),                 -- '0001', '0001.0002', ...
  NODE_NAME           VARCHAR(255),
  NODE_TYPE           INT DEFAULT 0,
  NODE_STRING         VARCHAR(2000),                -- path 'a-->b-->c'
  NODE_STATUS         INT DEFAULT 0,
  PROGRESS_PERCENTAGE INT DEFAULT 0,
  SUB_LEVEL_MAX_COUNT INT DEFAULT 0,
  SL_NO               INT,
  NODE_LEVEL_NO       INT,
  ISSUE_LEVEL         INT DEFAULT 0,
  LINK_REF_TYPE       INT NOT NULL DEFAULT 0,
  LAST_EDITED_BY      VARCHAR(50),
  LAST_EDITED_ON      DATETIME,
  KEY IX_CBS_LEVELS_NODE (CBS_ID, NODE_ID),
  KEY IX_CBS_LEVELS_PARENT (CBS_ID, PARENT_NODE_ID),
  KEY IX_CBS_LEVELS_CODE (CBS_ID, NODE_CODE)
);

-- Item classes.
CREATE TABLE CBS_ITEM_CLASS_MSTR (
  ITEM_CLASS_ID   INT NOT NULL PRIMARY KEY,
  CLASS_NAME      VARCHAR(255),
  ICON_FILE_ID    INT,
  GENO_KEY        INT,
  NUM_GEN_TMPL    INT,
  LAST_EDITED_BY  VARCHAR(50),
  LAST_EDITED_ON  DATETIME
);

-- Item characteristics; each one is a column ICHAR_FIELD_NAME of CBS_ITEM_DETAILS (added at run time).
-- Ids below 0 are built in: -1 the node path, -2 the node name (used by certificate templates).
CREATE TABLE CBS_ITEM_CHAR_MSTR (
  ICHAR_ID            INT NOT NULL PRIMARY KEY,
  ICHAR_NAME          VARCHAR(255),
  ICHAR_FIELD_NAME    VARCHAR(64),
  ICHAR_DATA_TYPE     INT DEFAULT 0,                -- 0 text, 1 number, 2 decimal, 3 date
  ICHAR_SIZE          INT,
  ICHAR_DECIMAL_SIZE  INT,
  LAST_EDITED_BY      VARCHAR(50),
  LAST_EDITED_ON      DATETIME
);

-- Characteristics linked to a class.
CREATE TABLE CBS_ICHAR_ICLASS_LINK (
  CLASS_CHAR_LINK_ID   INT NOT NULL PRIMARY KEY,
  ITEM_CLASS_ID        INT NOT NULL,
  ICHAR_ID             INT NOT NULL,
  IS_LEVEL_IN_CBS_TREE INT DEFAULT 0,
  IS_GROUPING_FIELD    INT DEFAULT 0,
  SEQUENCE_NO          INT,
  IS_MANDATORY         INT DEFAULT 0,
  WBS_TASK_CHAR_FIELD  VARCHAR(100),
  LAST_EDITED_BY       VARCHAR(50),
  LAST_EDITED_ON       DATETIME,
  KEY IX_ICHAR_ICLASS (ITEM_CLASS_ID, ICHAR_ID)
);

-- One row per item node, its fixed columns; the characteristic columns are added by frmItemCharEntry.
CREATE TABLE CBS_ITEM_DETAILS (
  ITEM_ID         INT NOT NULL PRIMARY KEY,
  CBS_ID          INT NOT NULL,
  ITEM_CLASS_ID   INT,
  ITEM_STATUS     INT DEFAULT 0,
  ITEM_PROGRESS   INT DEFAULT 0,
  LAST_EDITED_BY  VARCHAR(50),
  LAST_EDITED_ON  DATETIME,
  KEY IX_ITEM_DETAILS_CBS (CBS_ID)
);

-- Certificate types.
CREATE TABLE CBS_CERTIFICATES_MSTR (
  CERT_ID             INT NOT NULL PRIMARY KEY,
  CERT_CODE           VARCHAR(50),
  CERT_NAME           VARCHAR(255),
  TEMPLATE_FILE_ID    INT,
  TEMPLATE_FILE_TYPE  INT DEFAULT 0,
  CERT_ITEM_TYPE      INT DEFAULT 0,                -- 0 items, 1 groups, 2 both
  LAST_EDITED_BY      VARCHAR(50),
  LAST_EDITED_ON      DATETIME
);

-- Certificates linked to a class (CERT_REFERENCE_TYPE 0 single, 1 multiple; GROUP_CHAR_ID the grouping characteristic).
CREATE TABLE CBS_CERTIFICATE_ICLASS_LINK (
  CERT_ICLASS_LINK_ID  INT NOT NULL PRIMARY KEY,
  ITEM_CLASS_ID        INT NOT NULL,
  CERT_ID              INT NOT NULL,
  CERT_REFERENCE_TYPE  INT DEFAULT 0,
  GROUP_CHAR_ID        INT DEFAULT 0,
  SEQUENCE_NO          INT,
  WEIGHTAGE            INT DEFAULT 1,
  LAST_EDITED_BY       VARCHAR(50),
  LAST_EDITED_ON       DATETIME,
  KEY IX_CERT_ICLASS (ITEM_CLASS_ID, CERT_ID)
);

-- Where a certificate template's fields take their values from.
CREATE TABLE CBS_CERT_CHAR_MAP_MSTR (
  CBS_CERT_CHAR_MAP_ID INT NOT NULL PRIMARY KEY,
  CERT_ICLASS_LINK_ID  INT NOT NULL,
  INSERT_NEW_ROW       INT DEFAULT 0,
  LAST_EDITED_BY       VARCHAR(50),
  LAST_EDITED_ON       DATETIME,
  KEY IX_CHAR_MAP_LINK (CERT_ICLASS_LINK_ID)
);

CREATE TABLE CBS_CERT_CHAR_MAP (
  CBS_CERT_CHAR_DTL_MAP_ID INT NOT NULL PRIMARY KEY,
  CBS_CERT_CHAR_MAP_ID     INT NOT NULL,
  ICHAR_ID                 INT,
  LOCATION                 VARCHAR(255),
  CONTAINER                VARCHAR(255),
  IS_DETAIL_PART           INT DEFAULT 0,
  LAST_EDITED_BY           VARCHAR(50),
  LAST_EDITED_ON           DATETIME,
  KEY IX_CHAR_MAP_DTL (CBS_CERT_CHAR_MAP_ID)
);

-- Certificates of an item (weights come from CBS_CERTIFICATE_ICLASS_LINK).
CREATE TABLE CBS_ITEM_CERTIFICATES (
  ITEM_ID         INT NOT NULL,
  CBS_ID          INT NOT NULL,
  ITEM_CLASS_ID   INT,
  CERT_ID         INT NOT NULL,
  CERT_STATUS     INT DEFAULT 0,
  CERT_CATEGORY   INT DEFAULT 0,                    -- 0 single, 1 by characteristic, 2 by class
  CERT_NO         VARCHAR(100),
  USER_CERT_NO    VARCHAR(255),
  LAST_EDITED_BY  VARCHAR(50),
  LAST_EDITED_ON  DATETIME,
  KEY IX_ITEM_CERT (ITEM_ID, CERT_ID),
  KEY IX_ITEM_CERT_CBS (CBS_ID, CERT_NO)
);

-- Certificates of a level or group node.
CREATE TABLE CBS_NODE_CERTIFICATES (
  CBS_ID          INT NOT NULL,
  NODE_ID         INT NOT NULL,
  CERT_ID         INT NOT NULL,
  CERT_NO         VARCHAR(100),
  USER_CERT_NO    VARCHAR(255),
  CERT_STATUS     INT DEFAULT 0,
  WEIGHTAGE       INT DEFAULT 1,
  LAST_EDITED_BY  VARCHAR(50),
  LAST_EDITED_ON  DATETIME,
  KEY IX_NODE_CERT (CBS_ID, NODE_ID, CERT_ID)
);

-- Files and documents attached to a node (ATTACH_IDOC_ID: a FILE_INDEX id for punch lists, a DOC_INFO id otherwise).
CREATE TABLE CBS_ITEM_CERT_ATTACHMENTS (
  ATTACHMENT_ID       INT NOT NULL PRIMARY KEY,
  ITEM_ID             INT NOT NULL,
  CERT_ID             INT,
  ATTACH_IDOC_ID      INT,
  ATTACH_TYPE         INT,
  ORIGINAL_FILE_NAME  VARCHAR(255),
  LAST_EDITED_BY      VARCHAR(50),
  LAST_EDITED_ON      DATETIME,
  KEY IX_ATTACH_ITEM (ITEM_ID, CERT_ID)
);

-- Print runs of certificates.
CREATE TABLE CBS_PRINT_DTL (
  CBS_ID             INT NOT NULL,
  CERT_ID            INT,
  CERT_NO            VARCHAR(100),
  CATEGORY           INT,
  ITEM_CHAR_NODE_ID  INT,
  IS_PRINTED         INT DEFAULT 0,                 -- 1 printed, 0 not yet, -1 failed
  ERROR_DESC         VARCHAR(1000),
  KEY IX_PRINT_DTL (CBS_ID, CERT_NO)
);

-- Users of a CBS.
CREATE TABLE CBS_RESOURCES (
  CBS_ID          INT NOT NULL,
  LOGIN_NAME      VARCHAR(50) NOT NULL,
  CBS_PERMISSION  INT DEFAULT 0,
  LAST_EDITED_BY  VARCHAR(50),
  LAST_EDITED_ON  DATETIME,
  PRIMARY KEY (CBS_ID, LOGIN_NAME)
);

-- Per CBS and class: genealogy and numbering template for certificate documents.
CREATE TABLE CBS_SETTINGS (
  CBS_ID         INT NOT NULL,
  ITEM_CLASS_ID  INT NOT NULL,
  GENO_KEY       INT,
  NUM_GEN_TMPL   INT,
  PRIMARY KEY (CBS_ID, ITEM_CLASS_ID)
);

-- Id counters: one row, each column holds the NEXT free id (GET_NEXT_ID returns it and stores it + 1).
CREATE TABLE CBS_COUNTERS (
  NEXT_CBS_ID                    INT NOT NULL DEFAULT 1,
  NEXT_NODE_ID                   INT NOT NULL DEFAULT 1,
  NEXT_CBS_LEVELS_ID             INT NOT NULL DEFAULT 1,
  NEXT_ATTACHMENT_ID             INT NOT NULL DEFAULT 1,
  NEXT_CERT_ICLASS_LINK_ID       INT NOT NULL DEFAULT 1,
  NEXT_CLASS_CHAR_LINK_ID        INT NOT NULL DEFAULT 1,
  NEXT_CBS_CERT_CHAR_MAP_ID      INT NOT NULL DEFAULT 1,
  NEXT_CBS_CERT_CHAR_DTL_MAP_ID  INT NOT NULL DEFAULT 1,
  NEXT_CBS_ITEM_CHAR_ID          INT NOT NULL DEFAULT 1,
  NEXT_ITEM_CLASS_ID             INT NOT NULL DEFAULT 1,
  NEXT_CERT_ID                   INT NOT NULL DEFAULT 1   -- for the certificate-type entry screen
);

INSERT INTO CBS_COUNTERS () VALUES ();

-- The two built-in characteristics that certificate templates can map (CBSCharMap reads NODE_STRING / NODE_NAME).
INSERT INTO CBS_ITEM_CHAR_MSTR (ICHAR_ID, ICHAR_NAME, ICHAR_FIELD_NAME, ICHAR_DATA_TYPE, ICHAR_SIZE, ICHAR_DECIMAL_SIZE)
VALUES (-1, 'Item Path', 'NODE_STRING', 0, 128, 0),
       (-2, 'Item Name', 'NODE_NAME', 0, 128, 0);
