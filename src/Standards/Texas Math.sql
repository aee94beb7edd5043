-- Made-up sample curriculum: its grades, subjects and standards, nested two levels.
.read Standards/curriculum.schema
INSERT INTO grade VALUES ('Kindergarten', 0), ('1', 1), ('2', 2);
INSERT INTO subject VALUES (1, 'Number'), (2, 'Geometry');
INSERT INTO standard VALUES
  (1, 'TXM-1', '', '1', 'Counting and cardinality', '2020', 0, 1, 1, 0),
  (2, 'TXM-1.a', 'TXM-1', '1.a', 'Count to 20 by ones', '2020', 0, 0, 1, 0),
  (3, 'TXM-1.b', 'TXM-1', '1.b', 'Count to 120 starting at any number', '2020', 1, 1, 1, 0),
  (4, 'TXM-2', '', '2', 'Place value of two-digit numbers', '2020', 1, 2, 1, 0),
  (5, 'TXM-3', '', '3', 'Addition and subtraction', '2020', 1, 2, 1, 0),
  (6, 'TXM-3.a', 'TXM-3', '3.a', 'Add within 20', '2020', 1, 1, 1, 0),
  (7, 'TXM-3.b', 'TXM-3', '3.b', 'Add and subtract within 100', '2020', 2, 2, 1, 0),
  (8, 'TXM-4', '', '4', 'Shapes and their attributes', '2020', 0, 2, 2, 0),
  (9, 'TXM-4.a', 'TXM-4', '4.a', 'Name flat and solid shapes', '2020', 0, 1, 2, 0),
  (10, 'TXM-4.b', 'TXM-4', '4.b', 'Split shapes into equal parts', '2020', 2, 2, 2, 0);
UPDATE standard SET children = (SELECT COUNT(*) FROM standard AS child WHERE child.parentGuid = standard.GUID);
