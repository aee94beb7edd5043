-- Made-up sample curriculum: its grades, subjects and standards, nested two levels.
.read Standards/curriculum.schema
INSERT INTO grade VALUES ('1', 1), ('2', 2), ('3', 3);
INSERT INTO subject VALUES (1, 'Number'), (2, 'Measurement');
INSERT INTO standard VALUES
  (1, 'OHM-1', '', '1', 'Whole numbers', '2020', 1, 3, 1, 0),
  (2, 'OHM-1.a', 'OHM-1', '1.a', 'Read and write numbers to 1000', '2020', 2, 3, 1, 0),
  (3, 'OHM-1.b', 'OHM-1', '1.b', 'Compare two-digit numbers', '2020', 1, 1, 1, 0),
  (4, 'OHM-2', '', '2', 'Time and money', '2020', 1, 2, 2, 0),
  (5, 'OHM-2.a', 'OHM-2', '2.a', 'Tell time to the half hour', '2020', 1, 1, 2, 0),
  (6, 'OHM-2.b', 'OHM-2', '2.b', 'Count coins', '2020', 2, 2, 2, 0);
UPDATE standard SET children = (SELECT COUNT(*) FROM standard AS child WHERE child.parentGuid = standard.GUID);
