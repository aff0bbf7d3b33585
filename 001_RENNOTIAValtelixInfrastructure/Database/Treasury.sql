-- Treasury.sql: the Treasury module's objects that the issue-22 routes read - treasury documents (Trs_SanadS), which
-- the fiscal-year delete check counts. (Treasury/PosType reads no table: its items are fixed in its handler.)

CREATE TABLE Trs_SanadS (
   Code BIGINT NOT NULL,
   SalMali SMALLINT NOT NULL,
   PRIMARY KEY (SalMali, Code)
)
GO
