-- These tables stand in for the suite's own tables (users, orders, files, documents, genealogy, numbering,
-- configuration, security) that the module's SQL reads and writes; columns are those the SQL in src/ uses,
-- plus the few the suite stand-ins need (marked). Also the suite procedure UPDATE_LEVEL_FIELDS.

CREATE TABLE USER_MSTR (
  LOGIN_NAME  VARCHAR(50) NOT NULL PRIMARY KEY,
  USER_NAME   VARCHAR(255),
  IS_ADMIN    INT DEFAULT 0                        -- for the security stand-in (GetAdminAccess)
);

CREATE TABLE USER_GROUP_MSTR (
  GROUP_CODE  INT NOT NULL PRIMARY KEY,
  GROUP_DESC  VARCHAR(255)
);

CREATE TABLE USERS_IN_GROUP (
  GROUP_CODE  INT NOT NULL,
  LOGIN_NAME  VARCHAR(50) NOT NULL,
  PRIMARY KEY (GROUP_CODE, LOGIN_NAME)
);

-- Rights per module (the CBS module is MODULE_ID 17), for a user group or a user.
CREATE TABLE SEC_MODULE_USER_GRP (
  USER_GROUP_ID   INT NOT NULL,
  MODULE_ID       INT NOT NULL,
  CAN_ADD         INT DEFAULT 0,
  CAN_EDIT        INT DEFAULT 0,
  CAN_PRINT       INT DEFAULT 0,
  CAN_DELETE      INT DEFAULT 0,
  IS_MODIFIED     INT DEFAULT 0,
  LAST_EDITED_BY  VARCHAR(50),
  LAST_EDITED_ON  DATETIME,
  PRIMARY KEY (USER_GROUP_ID, MODULE_ID)
);

CREATE TABLE SEC_MODULE_USER (
  LOGIN_NAME      VARCHAR(50) NOT NULL,
  MODULE_ID       INT NOT NULL,
  CAN_ADD         INT DEFAULT 0,
  CAN_EDIT        INT DEFAULT 0,
  CAN_PRINT       INT DEFAULT 0,
  CAN_DELETE      INT DEFAULT 0,
  IS_MODIFIED     INT DEFAULT 0,
  LAST_EDITED_BY  VARCHAR(50),
  LAST_EDITED_ON  DATETIME,
  PRIMARY KEY (LOGIN_NAME, MODULE_ID)
);

-- Orders (projects) and their people.
CREATE TABLE ORDER_MASTER (
  ORDER_ID           INT NOT NULL PRIMARY KEY,
  ORDER_NO           VARCHAR(50),
  ORDER_NAME         VARCHAR(255),
  ORDER_DESCRIPTION  VARCHAR(1000),
  PROJECT_MANAGER    VARCHAR(50),
  START_DATE         DATETIME,
  END_DATE           DATETIME
);

CREATE TABLE ORDER_RESOURCES (
  ORDER_ID    INT NOT NULL,
  LOGIN_NAME  VARCHAR(50) NOT NULL,
  PRIMARY KEY (ORDER_ID, LOGIN_NAME)
);

CREATE TABLE WBS_HEADER (
  WBS_ID      INT NOT NULL PRIMARY KEY,
  ORDER_ID    INT,
  WBS_REF_NO  VARCHAR(100),
  WBS_NAME    VARCHAR(255)
);

-- Files kept by the file manager (VAULT_PATH: where the stored copy is, under the FileStore folder).
CREATE TABLE FILE_INDEX (
  FILE_ID          INT NOT NULL PRIMARY KEY,
  ORIGINAL_F_NAME  VARCHAR(255),
  VAULT_PATH       VARCHAR(1000),
  FILE_SIZE        BIGINT,                          -- for the file manager stand-in
  CREATED_BY       VARCHAR(50),
  CREATED_ON       DATETIME
);

-- Documents. LEVEL_1..LEVEL_5 are the level fields filled from the document's genealogy (UPDATE_LEVEL_FIELDS).
CREATE TABLE DOC_INFO (
  IDOC_ID          INT NOT NULL PRIMARY KEY,
  INT_REV_NO       INT,
  REV_NO_VALUE     VARCHAR(20),
  REV_NO_INDEX     INT,
  REV_SERIES_ID    INT,
  IS_EMPTY_FILE    INT DEFAULT 0,
  DOC_NO           VARCHAR(100),
  DOC_DESCRIPTION  VARCHAR(1000),
  FILE_ID          INT,
  SHEET_NO         INT,
  NO_OF_SHEETS     INT,
  DOC_STATUS       INT,
  ORDER_ID         INT,
  SRV_ID           INT,
  GENO_KEY         INT,
  LEVEL_1          VARCHAR(255),
  LEVEL_2          VARCHAR(255),
  LEVEL_3          VARCHAR(255),
  LEVEL_4          VARCHAR(255),
  LEVEL_5          VARCHAR(255),
  CREATED_BY       VARCHAR(50),
  CREATED_ON       DATETIME,
  LAST_EDITED_BY   VARCHAR(50),
  LAST_EDITED_ON   DATETIME,
  RELEASED_BY      VARCHAR(50),
  RELEASED_ON      DATETIME
);

-- Genealogy: a tree of classification levels; GENEALOGY_STRING is the path of names from the root.
CREATE TABLE GENEALOGY (
  GENO_KEY          INT NOT NULL PRIMARY KEY,
  PARENT_GENO_KEY   INT,
  GENO_NAME         VARCHAR(255),
  GENEALOGY_STRING  VARCHAR(2000)
);

-- Document settings per genealogy level.
CREATE TABLE DP_LEVEL_DOC (
  GENO_KEY            INT NOT NULL PRIMARY KEY,
  REVISION_SERIES_ID  INT
);

CREATE TABLE REV_SERIES_HDR_MST (
  REV_SERIES_ID    INT NOT NULL PRIMARY KEY,
  REV_SERIES_NAME  VARCHAR(100)
);

CREATE TABLE REV_SERIES_DTL_MSTR (
  REV_SERIES_ID    INT NOT NULL,
  INTERNAL_REV_NO  INT NOT NULL,
  EXTERNAL_REV_NO  VARCHAR(20),
  PRIMARY KEY (REV_SERIES_ID, INTERNAL_REV_NO)
);

-- Number-generation templates: a number is PREFIX followed by NEXT_NO padded to NO_WIDTH digits.
CREATE TABLE NGEN_TEMPLATE_MASTER (
  TEMPLATE_ID     INT NOT NULL PRIMARY KEY,
  TEMPLATE_CODE   VARCHAR(50),
  TEMPLATE_DESC   VARCHAR(255),
  TMPL_DESC       VARCHAR(255) AS (TEMPLATE_DESC) VIRTUAL,   -- frmCBSSettings reads this name
  MODULE_ID       INT,
  PREFIX          VARCHAR(50),                      -- for the number generator stand-in
  NEXT_NO         INT DEFAULT 1,                    -- for the number generator stand-in
  NO_WIDTH        INT DEFAULT 4                     -- for the number generator stand-in
);

-- Suite document settings: one row with the next free ids and the default revision series.
CREATE TABLE CONFIG_DOC (
  NEXT_FILE_ID   INT NOT NULL DEFAULT 1,
  NEXT_IDOC_ID   INT NOT NULL DEFAULT 1,
  REV_SERIES_ID  INT
);

-- CBS defaults: one row with the default genealogy and numbering template.
CREATE TABLE CONFIG_CBS (
  GENO_KEY          INT,
  CBS_NUM_TEMPLATE  INT
);

DELIMITER //

-- UPDATE_LEVEL_FIELDS(genoKey, integrationType, objectId): fills the level fields of an object from its
-- genealogy: LEVEL_1 the root's name down to the genealogy's own name (at most five levels), and GENO_KEY.
-- Documents (the caller passes IntegrationTypes.DOCUMENT and a DOC_INFO id) are the objects with level fields.
CREATE PROCEDURE UPDATE_LEVEL_FIELDS(IN p_geno_key INT, IN p_type INT, IN p_object_id INT)
BEGIN
  DECLARE v_key INT DEFAULT p_geno_key;
  DECLARE v_depth INT DEFAULT 0;
  DECLARE v_names TEXT DEFAULT '';
  DECLARE v_name VARCHAR(255);
  -- Walk up to the root, putting each name in front: v_names is 'root|...|own|'.
  WHILE v_key IS NOT NULL AND v_depth < 50 DO
    SET v_name = (SELECT GENO_NAME FROM GENEALOGY WHERE GENO_KEY = v_key);
    SET v_names = CONCAT(IFNULL(REPLACE(v_name, '|', '/'), ''), '|', v_names);
    SET v_key = (SELECT PARENT_GENO_KEY FROM GENEALOGY WHERE GENO_KEY = v_key AND PARENT_GENO_KEY <> GENO_KEY);
    SET v_depth = v_depth + 1;
  END WHILE;
  UPDATE DOC_INFO
     SET GENO_KEY = p_geno_key,
         LEVEL_1 = IF(v_depth >= 1, SUBSTRING_INDEX(SUBSTRING_INDEX(v_names, '|', 1), '|', -1), NULL),
         LEVEL_2 = IF(v_depth >= 2, SUBSTRING_INDEX(SUBSTRING_INDEX(v_names, '|', 2), '|', -1), NULL),
         LEVEL_3 = IF(v_depth >= 3, SUBSTRING_INDEX(SUBSTRING_INDEX(v_names, '|', 3), '|', -1), NULL),
         LEVEL_4 = IF(v_depth >= 4, SUBSTRING_INDEX(SUBSTRING_INDEX(v_names, '|', 4), '|', -1), NULL),
         LEVEL_5 = IF(v_depth >= 5, SUBSTRING_INDEX(SUBSTRING_INDEX(v_names, '|', 5), '|', -1), NULL)
   WHERE IDOC_ID = p_object_id;
END //

DELIMITER ;
