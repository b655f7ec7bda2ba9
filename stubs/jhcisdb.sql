-- Stand-in for the JHCIS database, which can't be had here: only the tables and columns that
-- Form1's SQL reads, and the TCP login that src/App.config names. No rows; tests bring their own.
CREATE DATABASE IF NOT EXISTS jhcis CHARACTER SET utf8mb4;
USE jhcis;

CREATE TABLE IF NOT EXISTS cright (
  rightcode varchar(10) PRIMARY KEY,
  rightname varchar(255),
  rightgroup varchar(2)
);

CREATE TABLE IF NOT EXISTS chospital (
  hoscode varchar(5) PRIMARY KEY,
  hosname varchar(255)
);

CREATE TABLE IF NOT EXISTS ctitle (
  titlecode varchar(10) PRIMARY KEY,
  titlename varchar(100)
);

CREATE TABLE IF NOT EXISTS person (
  pcucodeperson varchar(5),
  pid int,
  idcard varchar(13),
  prename varchar(10),
  fname varchar(100),
  lname varchar(100),
  rightcode varchar(10),
  hosmain varchar(5),
  PRIMARY KEY (pcucodeperson, pid)
);

CREATE TABLE IF NOT EXISTS visit (
  pcucode varchar(5),
  visitno int,
  pcucodeperson varchar(5),
  pid int,
  visitdate date,
  timestart time,
  timeend time,
  PRIMARY KEY (pcucode, visitno)
);

CREATE TABLE IF NOT EXISTS cdrug (
  drugcode varchar(20) PRIMARY KEY,
  drugname varchar(255),
  drugtype varchar(2),
  drugtypesub varchar(1),
  pack varchar(50)
);

CREATE TABLE IF NOT EXISTS visitdrug (
  pcucode varchar(5),
  visitno int,
  drugcode varchar(20),
  unit decimal(10,2),
  realprice decimal(10,2),
  noclaimprice decimal(10,2),
  dose varchar(255),
  doctor1 varchar(50)
);

CREATE TABLE IF NOT EXISTS user (
  username varchar(50) PRIMARY KEY,
  idcard varchar(13),
  licenseno varchar(50),
  officertype varchar(1)
);

CREATE TABLE IF NOT EXISTS visitdiag (
  visitno int,
  diagcode varchar(10),
  dxtype varchar(2),
  doctordiag varchar(50),
  appointdate date
);

CREATE TABLE IF NOT EXISTS cdisease (
  mapdisease varchar(10),
  diseasename varchar(255)
);

CREATE TABLE IF NOT EXISTS sysdrugdose (
  drugcode varchar(20),
  doseno int,
  dosedescription varchar(255)
);

CREATE USER IF NOT EXISTS 'jhcisexport'@'localhost' IDENTIFIED BY 'jhcisexport';
CREATE USER IF NOT EXISTS 'jhcisexport'@'127.0.0.1' IDENTIFIED BY 'jhcisexport';
GRANT ALL PRIVILEGES ON jhcis.* TO 'jhcisexport'@'localhost';
GRANT ALL PRIVILEGES ON jhcis.* TO 'jhcisexport'@'127.0.0.1';
