-- The module's stored procedures (MariaDB 10.11), called by name from src/ (the gateway turns
-- `NAME a, b` into CALL NAME(a, b)). Procedures that answer return one result set, as their callers read it.
-- Progress rules (as in Tools.UpdateNodePercentage): an item's progress is the weight (class link
-- WEIGHTAGE) of its certificates in status 2 over the weight of all its certificates; a group's is the
-- same over its own node certificates; a level's is the average of its children's progress. Progress is
-- kept as a whole number (truncated).

DELIMITER //

-- GET_NEXT_ID(field, table): returns the counter `field` of the one-row table `table` and stores it + 1.
CREATE PROCEDURE GET_NEXT_ID(IN p_field VARCHAR(64), IN p_table VARCHAR(64))
BEGIN
  IF p_field NOT REGEXP '^[A-Za-z0-9_]+$' OR p_table NOT REGEXP '^[A-Za-z0-9_]+$' THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'GET_NEXT_ID: bad counter or table name';
  END IF;
  SET @cbs_next_id = NULL;
  SET @cbs_sql = CONCAT('UPDATE `', p_table, '` SET `', p_field, '` = (@cbs_next_id := IFNULL(`', p_field, '`, 1)) + 1');
  PREPARE cbs_stmt FROM @cbs_sql;
  EXECUTE cbs_stmt;
  DEALLOCATE PREPARE cbs_stmt;
  SET @cbs_sql = CONCAT('SELECT @cbs_next_id AS `', p_field, '`');
  PREPARE cbs_stmt FROM @cbs_sql;
  EXECUTE cbs_stmt;
  DEALLOCATE PREPARE cbs_stmt;
END //

-- Recomputes one node's PROGRESS_PERCENTAGE (on all its rows) from its certificates or children.
-- With p_set_status = 1 it also sets NODE_STATUS as UpdateNodePercentage does: 100 completed,
-- between 0 and 100 processing, 0 created (or processing when it has exactly one punch list/certificate file).
CREATE PROCEDURE CBS_CALC_NODE_PERCENTAGE(IN p_cbs INT, IN p_node INT, IN p_set_status INT, IN p_login VARCHAR(50))
BEGIN
  DECLARE v_type INT;
  DECLARE v_total DECIMAL(20,6) DEFAULT 0;
  DECLARE v_done DECIMAL(20,6) DEFAULT 0;
  DECLARE v_cnt INT DEFAULT 0;
  DECLARE v_attach INT DEFAULT 0;
  DECLARE v_pct DECIMAL(20,6) DEFAULT 0;
  DECLARE v_status INT DEFAULT NULL;

  SET v_type = (SELECT NODE_TYPE FROM CBS_LEVELS WHERE CBS_ID = p_cbs AND NODE_ID = p_node
                ORDER BY LINK_REF_TYPE, CBS_LEVELS_ID LIMIT 1);
  IF v_type = 2 THEN
    SELECT IFNULL(SUM(CL.WEIGHTAGE), 0), IFNULL(SUM(CASE WHEN IC.CERT_STATUS = 2 THEN CL.WEIGHTAGE END), 0)
      INTO v_total, v_done
      FROM CBS_ITEM_CERTIFICATES IC
      INNER JOIN CBS_CERTIFICATES_MSTR CM ON IC.CERT_ID = CM.CERT_ID
      LEFT JOIN CBS_CERTIFICATE_ICLASS_LINK CL ON IC.ITEM_CLASS_ID = CL.ITEM_CLASS_ID AND IC.CERT_ID = CL.CERT_ID
     WHERE IC.ITEM_ID = p_node AND IC.CBS_ID = p_cbs;
  ELSEIF v_type = 1 THEN
    SELECT IFNULL(SUM(WEIGHTAGE), 0), IFNULL(SUM(CASE WHEN CERT_STATUS = 2 THEN WEIGHTAGE END), 0)
      INTO v_total, v_done
      FROM CBS_NODE_CERTIFICATES WHERE NODE_ID = p_node AND CBS_ID = p_cbs;
  ELSEIF v_type = 0 THEN
    SELECT COUNT(*), IFNULL(SUM(PROGRESS_PERCENTAGE), 0) INTO v_cnt, v_done
      FROM CBS_LEVELS WHERE PARENT_NODE_ID = p_node AND CBS_ID = p_cbs;
  END IF;

  IF v_type IN (1, 2) THEN
    IF v_total > 0 THEN SET v_pct = v_done / v_total * 100; END IF;
    SELECT COUNT(*) INTO v_attach FROM CBS_ITEM_CERT_ATTACHMENTS
     WHERE ITEM_ID = p_node AND (ATTACH_TYPE = 1 OR ATTACH_TYPE = 2);
  ELSEIF v_type = 0 AND v_cnt > 0 THEN
    SET v_pct = v_done / v_cnt;
  END IF;

  IF v_pct = 100 THEN SET v_status = 2;
  ELSEIF v_pct > 0 THEN SET v_status = 1;
  ELSEIF v_attach = 0 THEN SET v_status = 0;
  ELSEIF v_attach = 1 THEN SET v_status = 1;
  END IF;

  IF v_type IS NOT NULL THEN
    UPDATE CBS_LEVELS
       SET PROGRESS_PERCENTAGE = FLOOR(v_pct),
           NODE_STATUS = CASE WHEN p_set_status = 1 AND v_status IS NOT NULL THEN v_status ELSE NODE_STATUS END,
           LAST_EDITED_BY = p_login, LAST_EDITED_ON = NOW()
     WHERE NODE_ID = p_node AND CBS_ID = p_cbs;
  END IF;
END //

-- Recomputes every ancestor of p_node (through all its placements), deepest first, with status.
CREATE PROCEDURE CBS_ROLLUP_PARENTS(IN p_cbs INT, IN p_node INT, IN p_login VARCHAR(50))
BEGIN
  DECLARE v_node INT;
  DROP TEMPORARY TABLE IF EXISTS TMP_CBS_ROLLUP;
  CREATE TEMPORARY TABLE TMP_CBS_ROLLUP (NODE_ID INT PRIMARY KEY, DEPTH INT);
  INSERT INTO TMP_CBS_ROLLUP (NODE_ID, DEPTH)
    WITH RECURSIVE ANC (NODE_ID) AS (
      SELECT PARENT_NODE_ID FROM CBS_LEVELS WHERE CBS_ID = p_cbs AND NODE_ID = p_node
      UNION
      SELECT L.PARENT_NODE_ID FROM CBS_LEVELS L INNER JOIN ANC ON L.NODE_ID = ANC.NODE_ID WHERE L.CBS_ID = p_cbs
    )
    SELECT ANC.NODE_ID, MAX(CHAR_LENGTH(L.NODE_CODE))
      FROM ANC INNER JOIN CBS_LEVELS L ON L.NODE_ID = ANC.NODE_ID AND L.CBS_ID = p_cbs
     WHERE ANC.NODE_ID <> p_node
     GROUP BY ANC.NODE_ID;
  LOOP_PARENTS: LOOP
    SET v_node = (SELECT NODE_ID FROM TMP_CBS_ROLLUP ORDER BY DEPTH DESC, NODE_ID LIMIT 1);
    IF v_node IS NULL THEN LEAVE LOOP_PARENTS; END IF;
    CALL CBS_CALC_NODE_PERCENTAGE(p_cbs, v_node, 1, p_login);
    DELETE FROM TMP_CBS_ROLLUP WHERE NODE_ID = v_node;
  END LOOP;
  DROP TEMPORARY TABLE IF EXISTS TMP_CBS_ROLLUP;
END //

-- After a node's certificates or attachments changed: recomputes the node's progress (its status is
-- left to the caller, which sets it in the same batch) and then the progress and status of all its parents.
CREATE PROCEDURE CBS_UPDATE_NODE_ALL_PARENT_PERCENTAGE(IN p_cbs INT, IN p_node INT, IN p_login VARCHAR(50))
BEGIN
  CALL CBS_CALC_NODE_PERCENTAGE(p_cbs, p_node, 0, p_login);
  CALL CBS_ROLLUP_PARENTS(p_cbs, p_node, p_login);
END //

-- After children were added under p_parent: recomputes the parent (progress and status) and its parents.
CREATE PROCEDURE UPDATE_PARENT_LEVEL_PERCENTAGE(IN p_cbs INT, IN p_parent INT, IN p_login VARCHAR(50))
BEGIN
  CALL CBS_CALC_NODE_PERCENTAGE(p_cbs, p_parent, 1, p_login);
  CALL CBS_ROLLUP_PARENTS(p_cbs, p_parent, p_login);
END //

-- GET_NODE_PARENTS(cbs, node): the node and all its ancestors, from the root down.
CREATE PROCEDURE GET_NODE_PARENTS(IN p_cbs INT, IN p_node INT)
BEGIN
  WITH RECURSIVE ANC (NODE_ID) AS (
    SELECT p_node
    UNION
    SELECT L.PARENT_NODE_ID FROM CBS_LEVELS L INNER JOIN ANC ON L.NODE_ID = ANC.NODE_ID WHERE L.CBS_ID = p_cbs
  )
  SELECT L.CBS_LEVELS_ID, L.NODE_ID, L.PARENT_NODE_ID, L.NODE_TYPE, L.NODE_CODE, L.NODE_NAME, L.NODE_LEVEL_NO
    FROM CBS_LEVELS L INNER JOIN ANC ON L.NODE_ID = ANC.NODE_ID
   WHERE L.CBS_ID = p_cbs AND (L.LINK_REF_TYPE = 0 OR L.NODE_ID = p_node)
   ORDER BY CHAR_LENGTH(L.NODE_CODE), L.NODE_CODE;
END //

-- GET_ITEM_USAGE(cbs, item): every placement of the item (own row and references) with the chain of
-- nodes above it, as a tree: ISL_NO is the row key, P_SLNO the key of its parent row.
CREATE PROCEDURE GET_ITEM_USAGE(IN p_cbs INT, IN p_item INT)
BEGIN
  WITH RECURSIVE UP (LID) AS (
    SELECT CBS_LEVELS_ID FROM CBS_LEVELS WHERE CBS_ID = p_cbs AND NODE_ID = p_item
    UNION
    SELECT P.CBS_LEVELS_ID FROM UP
      INNER JOIN CBS_LEVELS C ON C.CBS_LEVELS_ID = UP.LID
      INNER JOIN CBS_LEVELS P ON P.CBS_ID = C.CBS_ID AND P.NODE_ID = C.PARENT_NODE_ID AND P.LINK_REF_TYPE = 0
  ),
  N AS (
    SELECT L.CBS_LEVELS_ID, L.NODE_ID, L.PARENT_NODE_ID, L.NODE_NAME, L.NODE_CODE, L.NODE_TYPE,
           L.NODE_STRING, L.LINK_REF_TYPE, L.NODE_STATUS, L.PROGRESS_PERCENTAGE,
           (SELECT X.CBS_LEVELS_ID FROM CBS_LEVELS X WHERE X.CBS_ID = L.CBS_ID AND X.NODE_ID = L.PARENT_NODE_ID
               AND X.LINK_REF_TYPE = 0 ORDER BY X.CBS_LEVELS_ID LIMIT 1) AS P_LID,
           ROW_NUMBER() OVER (ORDER BY L.NODE_CODE, L.CBS_LEVELS_ID) AS ISL_NO
      FROM CBS_LEVELS L INNER JOIN UP ON UP.LID = L.CBS_LEVELS_ID
  )
  SELECT N.ISL_NO, PN.ISL_NO AS P_SLNO, N.CBS_LEVELS_ID, N.NODE_ID, N.PARENT_NODE_ID, N.NODE_NAME, N.NODE_CODE,
         N.NODE_TYPE, N.NODE_STRING, N.LINK_REF_TYPE, N.NODE_STATUS, N.PROGRESS_PERCENTAGE
    FROM N LEFT JOIN N PN ON PN.CBS_LEVELS_ID = N.P_LID
   ORDER BY N.ISL_NO;
END //

-- GET_ITEM_CERTIFICATE_USAGE(cbs, item, cert, class): the items of this CBS that share a multiple
-- (library) certificate with the item, and the nodes they hang under, as a tree keyed NODE_ID /
-- PARENT_NODE_ID. As in Tools.GetCertificateUsage: with a grouping characteristic on the class link,
-- the items whose value of that characteristic equals the item's; without one, the item's siblings.
-- Only items that carry the certificate are listed.
CREATE PROCEDURE GET_ITEM_CERTIFICATE_USAGE(IN p_cbs INT, IN p_item INT, IN p_cert INT, IN p_class INT)
BEGIN
  DECLARE v_field VARCHAR(64);
  DECLARE v_match TEXT;
  SET v_field = (SELECT CICM.ICHAR_FIELD_NAME FROM CBS_ITEM_CHAR_MSTR CICM
                   INNER JOIN CBS_CERTIFICATE_ICLASS_LINK CCIL ON CICM.ICHAR_ID = CCIL.GROUP_CHAR_ID
                  WHERE CCIL.ITEM_CLASS_ID = p_class AND CCIL.CERT_ID = p_cert AND CCIL.CERT_REFERENCE_TYPE = 1
                  ORDER BY CCIL.CERT_ICLASS_LINK_ID LIMIT 1);
  IF v_field IS NOT NULL AND EXISTS (SELECT 1 FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE()
        AND TABLE_NAME = 'cbs_item_details' AND COLUMN_NAME = v_field) THEN
    SET v_match = CONCAT('D.`', v_field, '` = (SELECT `', v_field, '` FROM CBS_ITEM_DETAILS WHERE ITEM_ID = ', p_item, ')');
  ELSE
    SET v_match = CONCAT('CL.PARENT_NODE_ID = (SELECT PARENT_NODE_ID FROM CBS_LEVELS WHERE CBS_ID = ', p_cbs,
                         ' AND NODE_ID = ', p_item, ' AND LINK_REF_TYPE = 0 LIMIT 1)');
  END IF;
  SET @cbs_sql = CONCAT(
    'WITH U AS (SELECT DISTINCT CL.NODE_ID FROM CBS_LEVELS CL',
    ' INNER JOIN CBS_ITEM_DETAILS D ON D.ITEM_ID = CL.NODE_ID',
    ' INNER JOIN CBS_ITEM_CERTIFICATES IC ON IC.ITEM_ID = CL.NODE_ID AND IC.CERT_ID = ', p_cert,
    ' WHERE CL.CBS_ID = ', p_cbs, ' AND CL.NODE_TYPE = 2 AND CL.LINK_REF_TYPE = 0 AND ', v_match, ')',
    ' SELECT L.CBS_LEVELS_ID, L.NODE_ID, L.PARENT_NODE_ID, L.NODE_NAME, L.NODE_CODE, L.NODE_TYPE',
    ' FROM CBS_LEVELS L WHERE L.CBS_ID = ', p_cbs, ' AND L.LINK_REF_TYPE = 0',
    ' AND (L.NODE_ID IN (SELECT NODE_ID FROM U) OR L.NODE_ID IN (SELECT P.PARENT_NODE_ID FROM CBS_LEVELS P',
    ' INNER JOIN U ON U.NODE_ID = P.NODE_ID WHERE P.CBS_ID = ', p_cbs, ' AND P.LINK_REF_TYPE = 0))',
    ' ORDER BY L.NODE_CODE');
  PREPARE cbs_stmt FROM @cbs_sql;
  EXECUTE cbs_stmt;
  DEALLOCATE PREPARE cbs_stmt;
END //

-- UpdateGroupItems(cbs, node): files the items below node into the groups (NODE_TYPE 1) named by their
-- grouping-characteristic values: for each item (own row) whose value equals a group's name and that is
-- not yet under that group, adds a reference row (LINK_REF_TYPE 1) under the group, coded and numbered
-- like a pasted reference. Returns the number of rows added.
CREATE PROCEDURE UpdateGroupItems(IN p_cbs INT, IN p_node INT)
BEGIN
  DECLARE v_code VARCHAR(400);
  DECLARE v_field VARCHAR(64);
  DECLARE v_ichar INT;
  DECLARE v_item INT;
  DECLARE v_group INT;
  DECLARE v_lid INT;
  DECLARE v_count INT;
  DECLARE v_slno INT;
  DECLARE v_added INT DEFAULT 0;

  SET v_code = (SELECT NODE_CODE FROM CBS_LEVELS WHERE CBS_ID = p_cbs AND NODE_ID = p_node
                ORDER BY LINK_REF_TYPE LIMIT 1);
  DROP TEMPORARY TABLE IF EXISTS TMP_CBS_GROUP_ITEMS;
  CREATE TEMPORARY TABLE TMP_CBS_GROUP_ITEMS (ITEM_ID INT, GROUP_ID INT, PRIMARY KEY (ITEM_ID, GROUP_ID));

  -- The grouping characteristics (that exist as columns) used by the classes of items below the node.
  SET v_ichar = -2147483648;
  LOOP_FIELDS: LOOP
    SET v_ichar = (SELECT MIN(IL.ICHAR_ID) FROM CBS_ICHAR_ICLASS_LINK IL
                    INNER JOIN CBS_ITEM_CHAR_MSTR CM ON CM.ICHAR_ID = IL.ICHAR_ID
                    INNER JOIN information_schema.COLUMNS C ON C.TABLE_SCHEMA = DATABASE()
                          AND C.TABLE_NAME = 'cbs_item_details' AND C.COLUMN_NAME = CM.ICHAR_FIELD_NAME
                    WHERE IL.IS_GROUPING_FIELD = 1 AND IL.ICHAR_ID > v_ichar);
    IF v_ichar IS NULL OR v_code IS NULL THEN LEAVE LOOP_FIELDS; END IF;
    SET v_field = (SELECT ICHAR_FIELD_NAME FROM CBS_ITEM_CHAR_MSTR WHERE ICHAR_ID = v_ichar);
    SET @cbs_sql = CONCAT(
      'INSERT IGNORE INTO TMP_CBS_GROUP_ITEMS (ITEM_ID, GROUP_ID)',
      ' SELECT DISTINCT CL.NODE_ID, G.NODE_ID FROM CBS_LEVELS CL',
      ' INNER JOIN CBS_ITEM_DETAILS D ON D.ITEM_ID = CL.NODE_ID',
      ' INNER JOIN CBS_ICHAR_ICLASS_LINK IL ON IL.ITEM_CLASS_ID = D.ITEM_CLASS_ID AND IL.IS_GROUPING_FIELD = 1 AND IL.ICHAR_ID = ', v_ichar,
      ' INNER JOIN CBS_LEVELS G ON G.CBS_ID = CL.CBS_ID AND G.NODE_TYPE = 1',
      '   AND G.NODE_NAME = TRIM(CAST(D.`', v_field, '` AS CHAR))',
      ' WHERE CL.CBS_ID = ', p_cbs, ' AND CL.NODE_TYPE = 2 AND CL.LINK_REF_TYPE = 0',
      ' AND CL.NODE_CODE LIKE ', QUOTE(CONCAT(v_code, '.%')),
      ' AND NOT EXISTS (SELECT 1 FROM CBS_LEVELS X WHERE X.CBS_ID = CL.CBS_ID AND X.NODE_ID = CL.NODE_ID',
      '   AND X.PARENT_NODE_ID = G.NODE_ID)');
    PREPARE cbs_stmt FROM @cbs_sql;
    EXECUTE cbs_stmt;
    DEALLOCATE PREPARE cbs_stmt;
  END LOOP;

  LOOP_ITEMS: LOOP
    SELECT MIN(GROUP_ID) INTO v_group FROM TMP_CBS_GROUP_ITEMS;
    IF v_group IS NULL THEN LEAVE LOOP_ITEMS; END IF;
    SELECT MIN(ITEM_ID) INTO v_item FROM TMP_CBS_GROUP_ITEMS WHERE GROUP_ID = v_group;
    DELETE FROM TMP_CBS_GROUP_ITEMS WHERE GROUP_ID = v_group AND ITEM_ID = v_item;

    UPDATE CBS_COUNTERS SET NEXT_CBS_LEVELS_ID = (@cbs_lid := IFNULL(NEXT_CBS_LEVELS_ID, 1)) + 1;
    SET v_lid = @cbs_lid;
    SELECT IFNULL(MAX(SUB_LEVEL_MAX_COUNT), 0) + 1 INTO v_count FROM CBS_LEVELS WHERE CBS_ID = p_cbs AND NODE_ID = v_group;
    SELECT IFNULL(MAX(SL_NO), 0) + 1 INTO v_slno FROM CBS_LEVELS WHERE CBS_ID = p_cbs AND PARENT_NODE_ID = v_group;

    INSERT INTO CBS_LEVELS (CBS_LEVELS_ID, NODE_ID, CBS_ID, PARENT_NODE_ID, NODE_CODE, NODE_NAME, NODE_TYPE,
                            NODE_STRING, NODE_STATUS, PROGRESS_PERCENTAGE, SUB_LEVEL_MAX_COUNT, LAST_EDITED_ON,
                            LAST_EDITED_BY, ISSUE_LEVEL, SL_NO, LINK_REF_TYPE, NODE_LEVEL_NO)
    SELECT v_lid, I.NODE_ID, p_cbs, G.NODE_ID, CONCAT(G.NODE_CODE, '.', LPAD(v_count, 4, '0')), I.NODE_NAME, 2,
           CONCAT(G.NODE_STRING, '-->', I.NODE_NAME), I.NODE_STATUS, I.PROGRESS_PERCENTAGE, 0, NOW(),
           I.LAST_EDITED_BY, 0, v_slno, 1, IFNULL(G.NODE_LEVEL_NO, 0) + 1
      FROM CBS_LEVELS I, CBS_LEVELS G
     WHERE I.CBS_ID = p_cbs AND I.NODE_ID = v_item AND I.LINK_REF_TYPE = 0
       AND G.CBS_ID = p_cbs AND G.NODE_ID = v_group
     LIMIT 1;
    UPDATE CBS_LEVELS SET SUB_LEVEL_MAX_COUNT = v_count WHERE CBS_ID = p_cbs AND NODE_ID = v_group;
    SET v_added = v_added + 1;
  END LOOP;

  DROP TEMPORARY TABLE IF EXISTS TMP_CBS_GROUP_ITEMS;
  SELECT v_added AS ITEMS_ADDED;
END //

DELIMITER ;
