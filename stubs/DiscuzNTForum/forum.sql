-- Stand-in for the database of the DISCUZ!NT forum, a host program the shop integrates with but does not hold:
-- the tables and columns (table prefix dnt_) that the forum integration plug-in (Lanvoza.Integration.DiscuzNTPlugin SqlServerCommand) reads and
-- writes, in the database DiscuzNT on the SQL Server stand-in. stubs/SqlServerStandIn/run.sh applies it at each start.
CREATE DATABASE IF NOT EXISTS DiscuzNT CHARACTER SET utf8mb4;
USE DiscuzNT;
CREATE TABLE IF NOT EXISTS dnt_users (
    uid INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    username VARCHAR(20) NOT NULL,
    nickname VARCHAR(20),
    password VARCHAR(32),
    gender INT NOT NULL DEFAULT 0,
    email VARCHAR(50),
    regip VARCHAR(15),
    lastip VARCHAR(15),
    lastvisit DATETIME,
    groupid INT NOT NULL DEFAULT 0,
    adminid INT NOT NULL DEFAULT 0,
    tpp INT NOT NULL DEFAULT 0,
    ppp INT NOT NULL DEFAULT 0,
    pmsound INT NOT NULL DEFAULT 0,
    invisible INT NOT NULL DEFAULT 0,
    sigstatus INT NOT NULL DEFAULT 1,
    oltime INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS dnt_userfields (uid INT NOT NULL PRIMARY KEY, qq VARCHAR(12), msn VARCHAR(50));
CREATE TABLE IF NOT EXISTS dnt_statistics (totalusers INT NOT NULL DEFAULT 0, lastuserid INT, lastusername VARCHAR(20));
INSERT INTO dnt_statistics (totalusers) SELECT 0 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM dnt_statistics);
CREATE TABLE IF NOT EXISTS dnt_onlinetime (uid INT NOT NULL);
CREATE TABLE IF NOT EXISTS dnt_polls (uid INT NOT NULL);
CREATE TABLE IF NOT EXISTS dnt_favorites (uid INT NOT NULL);
CREATE TABLE IF NOT EXISTS dnt_topics (posterid INT NOT NULL);
-- The post tables are dnt_posts<id>, one for each row of dnt_tablelist.
CREATE TABLE IF NOT EXISTS dnt_tablelist (id INT NOT NULL PRIMARY KEY);
INSERT IGNORE INTO dnt_tablelist (id) VALUES (1);
CREATE TABLE IF NOT EXISTS dnt_posts1 (posterid INT NOT NULL);
CREATE TABLE IF NOT EXISTS dnt_pms (msgfromid INT NOT NULL);
CREATE TABLE IF NOT EXISTS dnt_moderators (uid INT NOT NULL);
CREATE TABLE IF NOT EXISTS dnt_online (userid INT NOT NULL);
