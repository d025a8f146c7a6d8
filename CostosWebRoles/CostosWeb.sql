-- The two CostosWeb tables the roles tool reads and changes, with the columns its plain SQL names: InformarRolesUsuarios
-- is read as a bool, UseFormulaInData as the integer 1, State as text. The columns of AspNetCostosWebUserInRoles are
-- named only in the tool's lost strings; it holds the plainest pair. Applied through the SQL Server stand-in (README).
CREATE TABLE AspNetRolesWebApplications (
    Code nvarchar(10) NOT NULL PRIMARY KEY,
    InformarRolesUsuarios bit NULL,
    UseFormulaInData int NULL,
    State nvarchar(50) NULL
);
GO
CREATE TABLE AspNetCostosWebUserInRoles (
    UserName nvarchar(256) NOT NULL,
    RoleName nvarchar(256) NOT NULL
);
GO
INSERT INTO AspNetRolesWebApplications (Code, InformarRolesUsuarios, UseFormulaInData, State) VALUES ('CW', 1, 0, NULL);
GO
