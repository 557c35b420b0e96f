-- The PMIS database: tables, and the stored procedures that DB_BaseClass.Insert, Delete and AddUpdate
-- call as dbo.sp_<Table>_<Action>, with @p0, @p1 ... in the table's column order. Dates are BIGINT
-- yyyymmdd; a statement's *_Date is '' until that step is reached; counts and enum values are INT.

CREATE TABLE dbo.Users (
    User_Code NVARCHAR(50) PRIMARY KEY,
    User_Name NVARCHAR(50),
    Pass NVARCHAR(50),
    F_Name NVARCHAR(50),
    L_Name NVARCHAR(50),
    DP_Name INT,
    AccLvl INT,
    LastActivity NVARCHAR(50),
    CBS_Mng INT,
    WBS_Mng INT,
    Statements_Mng INT,
    EQ_Mng INT,
    HR_Mng INT,
    Contracts_Mng INT,
    Progress_Mng INT,
    Financial_Mng INT,
    User_Mng INT,
    DashBoard_Mng INT,
    TarazJari_Mng INT,
    Setting_Mng INT,
    DailyReport_Mng INT,
    ExtraOptionAccess NVARCHAR(500),
    VirtualTour_Mng INT
)
GO
CREATE PROCEDURE dbo.sp_Users_Insert @p0 NVARCHAR(50), @p1 NVARCHAR(50), @p2 NVARCHAR(50), @p3 NVARCHAR(50), @p4 NVARCHAR(50), @p5 INT, @p6 INT, @p7 NVARCHAR(50), @p8 INT, @p9 INT, @p10 INT, @p11 INT, @p12 INT, @p13 INT, @p14 INT, @p15 INT, @p16 INT, @p17 INT, @p18 INT, @p19 INT, @p20 INT, @p21 NVARCHAR(500), @p22 INT AS
INSERT INTO dbo.Users VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22)
GO
CREATE PROCEDURE dbo.sp_Users_Delete @Code NVARCHAR(50) AS
DELETE FROM dbo.Users WHERE User_Code = @Code
GO
CREATE PROCEDURE dbo.sp_Users_AddUpdate @p0 NVARCHAR(50), @p1 NVARCHAR(50), @p2 NVARCHAR(50), @p3 NVARCHAR(50), @p4 NVARCHAR(50), @p5 INT, @p6 INT, @p7 NVARCHAR(50), @p8 INT, @p9 INT, @p10 INT, @p11 INT, @p12 INT, @p13 INT, @p14 INT, @p15 INT, @p16 INT, @p17 INT, @p18 INT, @p19 INT, @p20 INT, @p21 NVARCHAR(500), @p22 INT AS
DELETE FROM dbo.Users WHERE User_Code = @p0;
INSERT INTO dbo.Users VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19, @p20, @p21, @p22)
GO
CREATE TABLE dbo.Logs (
    Code BIGINT,
    User_Name NVARCHAR(50),
    LogDate BIGINT,
    Part INT,
    Activity INT,
    LogText NVARCHAR(500)
)
GO
CREATE PROCEDURE dbo.sp_Logs_Insert @p0 BIGINT, @p1 NVARCHAR(50), @p2 BIGINT, @p3 INT, @p4 INT, @p5 NVARCHAR(500) AS
INSERT INTO dbo.Logs VALUES (@p0, @p1, @p2, @p3, @p4, @p5)
GO
CREATE TABLE dbo.Human_Resource (
    Code NVARCHAR(50) PRIMARY KEY,
    TDate BIGINT,
    Rasmi INT,
    Gharardaadi INT,
    Saati INT,
    Vazife INT
)
GO
CREATE PROCEDURE dbo.sp_Human_Resource_Insert @p0 NVARCHAR(50), @p1 BIGINT, @p2 INT, @p3 INT, @p4 INT, @p5 INT AS
INSERT INTO dbo.Human_Resource VALUES (@p0, @p1, @p2, @p3, @p4, @p5)
GO
CREATE PROCEDURE dbo.sp_Human_Resource_Delete @Code NVARCHAR(50) AS
DELETE FROM dbo.Human_Resource WHERE Code = @Code
GO
CREATE PROCEDURE dbo.sp_Human_Resource_AddUpdate @p0 NVARCHAR(50), @p1 BIGINT, @p2 INT, @p3 INT, @p4 INT, @p5 INT AS
DELETE FROM dbo.Human_Resource WHERE Code = @p0;
INSERT INTO dbo.Human_Resource VALUES (@p0, @p1, @p2, @p3, @p4, @p5)
GO
CREATE TABLE dbo.Equipments (
    Code NVARCHAR(50) PRIMARY KEY,
    TDate BIGINT,
    Eq_Types INT,
    Eq_Count INT
)
GO
CREATE PROCEDURE dbo.sp_Equipments_Insert @p0 NVARCHAR(50), @p1 BIGINT, @p2 INT, @p3 INT AS
INSERT INTO dbo.Equipments VALUES (@p0, @p1, @p2, @p3)
GO
CREATE PROCEDURE dbo.sp_Equipments_Delete @Code NVARCHAR(50) AS
DELETE FROM dbo.Equipments WHERE Code = @Code
GO
CREATE PROCEDURE dbo.sp_Equipments_AddUpdate @p0 NVARCHAR(50), @p1 BIGINT, @p2 INT, @p3 INT AS
DELETE FROM dbo.Equipments WHERE Code = @p0;
INSERT INTO dbo.Equipments VALUES (@p0, @p1, @p2, @p3)
GO
CREATE TABLE dbo.Statement_Main (
    Code NVARCHAR(50) PRIMARY KEY,
    Statement_Date BIGINT,
    In_Progress_Date NVARCHAR(50),
    In_Progress_Rial_C DECIMAL(18,2),
    In_Progress_Euro_C DECIMAL(18,2),
    Consultant_Sent_Date NVARCHAR(50),
    Consultant_Sent_Rial_C DECIMAL(18,2),
    Consultant_Sent_Euro_C DECIMAL(18,2),
    Consultant_Confirmed_Date NVARCHAR(50),
    Consultant_Confirmed_Rial_C DECIMAL(18,2),
    Consultant_Confirmed_Euro_C DECIMAL(18,2),
    TaskMaster_Confirmed_Date NVARCHAR(50),
    TaskMaster_Confirmed_Rial_C DECIMAL(18,2),
    TaskMaster_Confirmed_Euro_C DECIMAL(18,2)
)
GO
CREATE PROCEDURE dbo.sp_Statement_Main_Insert @p0 NVARCHAR(50), @p1 BIGINT, @p2 NVARCHAR(50), @p3 DECIMAL(18,2), @p4 DECIMAL(18,2), @p5 NVARCHAR(50), @p6 DECIMAL(18,2), @p7 DECIMAL(18,2), @p8 NVARCHAR(50), @p9 DECIMAL(18,2), @p10 DECIMAL(18,2), @p11 NVARCHAR(50), @p12 DECIMAL(18,2), @p13 DECIMAL(18,2) AS
INSERT INTO dbo.Statement_Main VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)
GO
CREATE PROCEDURE dbo.sp_Statement_Main_Delete @Code NVARCHAR(50) AS
DELETE FROM dbo.Statement_Main WHERE Code = @Code
GO
CREATE PROCEDURE dbo.sp_Statement_Main_AddUpdate @p0 NVARCHAR(50), @p1 BIGINT, @p2 NVARCHAR(50), @p3 DECIMAL(18,2), @p4 DECIMAL(18,2), @p5 NVARCHAR(50), @p6 DECIMAL(18,2), @p7 DECIMAL(18,2), @p8 NVARCHAR(50), @p9 DECIMAL(18,2), @p10 DECIMAL(18,2), @p11 NVARCHAR(50), @p12 DECIMAL(18,2), @p13 DECIMAL(18,2) AS
DELETE FROM dbo.Statement_Main WHERE Code = @p0;
INSERT INTO dbo.Statement_Main VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13)
GO
CREATE TABLE dbo.TarazJari (
    MCode NVARCHAR(50),
    TDate BIGINT,
    Mande_Bedehkar DECIMAL(18,2),
    Mande_Bestankar DECIMAL(18,2)
)
GO
CREATE TABLE dbo.CostItems (
    Code NVARCHAR(50)
)
GO
CREATE TABLE dbo.Progress (
    TDate BIGINT,
    PhysSch FLOAT,
    PhysAct FLOAT
)
GO
