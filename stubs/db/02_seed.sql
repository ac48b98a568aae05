-- Seed rows for the suite's tables: the session's user 'admin', one order with its people and WBS, the
-- one-row configurations (document counters and revision series, CBS defaults) and one genealogy and
-- one numbering template for certificate documents (NGEN MODULE_ID 17 = the CBS module).
INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, IS_ADMIN) VALUES
  ('admin', 'Administrator', 1),
  ('jsmith', 'John Smith', 0),
  ('mlee', 'Mary Lee', 0);

INSERT INTO USER_GROUP_MSTR (GROUP_CODE, GROUP_DESC) VALUES (1, 'Administrators'), (2, 'Engineers');
INSERT INTO USERS_IN_GROUP (GROUP_CODE, LOGIN_NAME) VALUES (1, 'admin'), (2, 'jsmith'), (2, 'mlee');

INSERT INTO ORDER_MASTER (ORDER_ID, ORDER_NO, ORDER_NAME, ORDER_DESCRIPTION, PROJECT_MANAGER, START_DATE, END_DATE)
VALUES (1, 'ORD-001', 'Pilot Plant', 'Pilot plant construction', 'admin', '2024-01-01', '2025-12-31');
INSERT INTO ORDER_RESOURCES (ORDER_ID, LOGIN_NAME) VALUES (1, 'jsmith'), (1, 'mlee');
INSERT INTO WBS_HEADER (WBS_ID, ORDER_ID, WBS_REF_NO, WBS_NAME) VALUES (1, 1, 'WBS-001', 'Pilot plant WBS');

INSERT INTO REV_SERIES_HDR_MST (REV_SERIES_ID, REV_SERIES_NAME) VALUES (1, 'Numeric');
INSERT INTO REV_SERIES_DTL_MSTR (REV_SERIES_ID, INTERNAL_REV_NO, EXTERNAL_REV_NO) VALUES (1, 0, '0'), (1, 1, '1'), (1, 2, '2');
INSERT INTO CONFIG_DOC (NEXT_FILE_ID, NEXT_IDOC_ID, REV_SERIES_ID) VALUES (1, 1, 1);

INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, GENO_NAME, GENEALOGY_STRING) VALUES (1, NULL, 'Certificates', 'Certificates');
INSERT INTO NGEN_TEMPLATE_MASTER (TEMPLATE_ID, TEMPLATE_CODE, TEMPLATE_DESC, MODULE_ID, PREFIX, NEXT_NO, NO_WIDTH)
VALUES (1, 'CERT', 'Certificate numbers', 17, 'CERT-', 1, 4);
INSERT INTO CONFIG_CBS (GENO_KEY, CBS_NUM_TEMPLATE) VALUES (1, 1);
