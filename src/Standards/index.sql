-- Made-up sample standards index: countries, their regions (authorities) and each region's
-- curriculum databases, shipped zipped as <name>.zip beside this index.
CREATE TABLE version (version TEXT);
INSERT INTO version VALUES ('1.0');

CREATE TABLE country (id INT, countrycode TEXT, countryname TEXT);
INSERT INTO country VALUES (1, 'US', 'United States'), (2, 'CA', 'Canada');

CREATE TABLE curriculum (countryid INT, authorityName TEXT, filename TEXT);
INSERT INTO curriculum VALUES
  (1, 'Texas', 'Texas Math.db'),
  (1, 'Texas', 'Texas Science.db'),
  (1, 'Ohio', 'Ohio Math.db'),
  (2, 'Ontario', 'Ontario Math.db');
