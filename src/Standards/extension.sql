-- Made-up sample tag sets. Tags come by category and then hierarchy, a parent just before its
-- children.
CREATE TABLE category (id INTEGER, name TEXT);
INSERT INTO category VALUES (1, 'Thinking Skills'), (2, 'Question Types');

CREATE TABLE tag (id INTEGER, categoryid INTEGER, parentID INTEGER, description TEXT, hierarchy TEXT);
INSERT INTO tag VALUES
  (1, 1, 0, 'Remembering', 'A'),
  (2, 1, 1, 'Recall facts', 'A.A'),
  (3, 1, 1, 'Recognize terms', 'A.B'),
  (4, 1, 0, 'Applying', 'B'),
  (5, 2, 0, 'Multiple choice', 'A'),
  (6, 2, 0, 'Open response', 'B'),
  (7, 2, 6, 'Short answer', 'B.A'),
  (8, 2, 6, 'Essay', 'B.B');
