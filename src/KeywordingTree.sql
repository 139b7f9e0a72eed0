-- The keywording tree that KeywordingTreeDBProvider reads: one row per item, the top level with
-- no parent.
CREATE TABLE KeywordingTree (
    Id VARCHAR(50) NOT NULL PRIMARY KEY,
    ParentId VARCHAR(50) NULL,
    Caption VARCHAR(255) NOT NULL
);
