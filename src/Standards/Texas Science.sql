-- Made-up sample curriculum: its grades, subjects and standards, nested two levels.
.read Standards/curriculum.schema
INSERT INTO grade VALUES ('Kindergarten', 0), ('1', 1), ('2', 2);
INSERT INTO subject VALUES (1, 'Life Science'), (2, 'Earth Science');
INSERT INTO standard VALUES
  (1, 'TXS-1', '', '1', 'Living and nonliving things', '2020', 0, 1, 1, 0),
  (2, 'TXS-1.a', 'TXS-1', '1.a', 'Sort living and nonliving things', '2020', 0, 0, 1, 0),
  (3, 'TXS-1.b', 'TXS-1', '1.b', 'Needs of plants and animals', '2020', 1, 1, 1, 0),
  (4, 'TXS-2', '', '2', 'Life cycles of animals', '2020', 2, 2, 1, 0),
  (5, 'TXS-3', '', '3', 'Weather and seasons', '2020', 0, 2, 2, 0),
  (6, 'TXS-3.a', 'TXS-3', '3.a', 'Observe daily weather', '2020', 0, 1, 2, 0),
  (7, 'TXS-3.b', 'TXS-3', '3.b', 'Record weather over a season', '2020', 2, 2, 2, 0);
UPDATE standard SET children = (SELECT COUNT(*) FROM standard AS child WHERE child.parentGuid = standard.GUID);
