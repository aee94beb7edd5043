-- Made-up sample curriculum: its grades, subjects and standards, nested two levels.
.read Standards/curriculum.schema
INSERT INTO grade VALUES ('Pre-Kindergarten', -1), ('Kindergarten', 0), ('1', 1);
INSERT INTO subject VALUES (1, 'Number Sense'), (2, 'Spatial Sense');
INSERT INTO standard VALUES
  (1, 'ONM-1', '', '1', 'Counting', '2020', -1, 1, 1, 0),
  (2, 'ONM-1.a', 'ONM-1', '1.a', 'Say number words in order', '2020', -1, 0, 1, 0),
  (3, 'ONM-1.b', 'ONM-1', '1.b', 'Count objects to 50', '2020', 1, 1, 1, 0),
  (4, 'ONM-2', '', '2', 'Patterns', '2020', 0, 1, 2, 0),
  (5, 'ONM-2.a', 'ONM-2', '2.a', 'Copy a simple pattern', '2020', 0, 0, 2, 0),
  (6, 'ONM-2.b', 'ONM-2', '2.b', 'Extend a repeating pattern', '2020', 1, 1, 2, 0);
UPDATE standard SET children = (SELECT COUNT(*) FROM standard AS child WHERE child.parentGuid = standard.GUID);
