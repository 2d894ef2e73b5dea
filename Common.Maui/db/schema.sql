-- The server side of Common.Maui: the admin database (users, their database connections, tips, apps)
-- and the start-up log, with the columns of the Sql classes (DbUserSql, DbConnectionSql, TippsSql,
-- DbAppSql, SwStartupSql), and the account the apps connect with.
-- Safe to load again: nothing that exists is dropped.

CREATE DATABASE IF NOT EXISTS `admin_db` DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
USE `admin_db`;

CREATE TABLE IF NOT EXISTS `DbUser` (
`ID` int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
`AppId` int(11) NOT NULL,
`UserName` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`FirstName` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`LastName` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`Email` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`Password` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`RegisterDate` datetime NOT NULL,
`Active` tinyint(1) NOT NULL,
`DeviceType` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`DbConnection` int(11) NOT NULL
) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci;

CREATE TABLE IF NOT EXISTS `Connections` (
`ID` int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
`Host` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`Port` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`Comment` tinytext COLLATE utf8mb4_unicode_ci NOT NULL
) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci;

-- The database servers a user can be given (DbUser.DbConnection; new users get 2): this machine.
INSERT IGNORE INTO `Connections` (`ID`, `Host`, `Port`, `Comment`) VALUES
(1, 'localhost', '3306', 'this machine'),
(2, 'localhost', '3306', 'this machine');

CREATE TABLE IF NOT EXISTS `tipps` (
`ID` int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
`AppId` int(11) NOT NULL,
`Active` tinyint(1) NOT NULL,
`Text` text COLLATE utf8mb4_unicode_ci NOT NULL,
`SortIndex` int(11) NOT NULL
) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci;

CREATE TABLE IF NOT EXISTS `Apps` (
`ID` int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
`Name` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`Comment` tinytext COLLATE utf8mb4_unicode_ci NOT NULL
) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci;

CREATE DATABASE IF NOT EXISTS `renritia_SwStartup` DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
USE `renritia_SwStartup`;

CREATE TABLE IF NOT EXISTS `SwStartup` (
`ID` int(11) NOT NULL AUTO_INCREMENT PRIMARY KEY,
`DeviceType` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`AppId` int(11) NOT NULL,
`Version` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`UserId` int(11) NOT NULL,
`DbHost` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`DbName` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`StartupDateTime` datetime NOT NULL,
`Item1Name` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`Item1Count` int(11) NOT NULL,
`Item2Name` tinytext COLLATE utf8mb4_unicode_ci NOT NULL,
`Item2Count` int(11) NOT NULL
) ENGINE = InnoDB DEFAULT CHARSET = utf8mb4 COLLATE = utf8mb4_unicode_ci;

-- The account of the apps (DataService, DatabaseSettings, AppWidget): it reads and writes the admin
-- and log databases and creates each user's household database (DatabaseReaderBase, UserSql).
CREATE USER IF NOT EXISTS 'useradmin'@'localhost' IDENTIFIED BY 'DB_PASSWORD_PLACEHOLDER';
CREATE USER IF NOT EXISTS 'useradmin'@'%' IDENTIFIED BY 'DB_PASSWORD_PLACEHOLDER';
GRANT SELECT, INSERT, UPDATE, DELETE, CREATE, ALTER, DROP, RELOAD, CREATE USER ON *.* TO 'useradmin'@'localhost' WITH GRANT OPTION;
GRANT SELECT, INSERT, UPDATE, DELETE, CREATE, ALTER, DROP, RELOAD, CREATE USER ON *.* TO 'useradmin'@'%' WITH GRANT OPTION;
FLUSH PRIVILEGES;
