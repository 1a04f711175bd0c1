-- The local database: every table and column the program uses. The Access engine stand-in
-- (stubs/OleDb) creates the database file from this script when the file does not exist.
CREATE TABLE efloginmaster (pklLoginId INTEGER, vsLoginName TEXT, vsPassword TEXT, vsPartnerCode TEXT, pklCenterId INTEGER, vsName TEXT, vsATCMobile TEXT, vsATCEmail TEXT);
CREATE TABLE efcoursemaster (pklCourseId INTEGER, vsCourseName TEXT, lCourseDuration INTEGER);
CREATE TABLE efBatchDtls (pklBatchId INTEGER, vsBatchName TEXT, fklCourseId INTEGER, dtStartDate DATETIME, dtEndDate DATETIME, shiftStartTime TEXT, shiftEndTime TEXT);
CREATE TABLE efCountryMaster (countryId INTEGER, countryName TEXT);
CREATE TABLE efstatemaster (pklStateId INTEGER, vsStateName TEXT, fklCountryId INTEGER);
CREATE TABLE efDistrictMaster (id INTEGER, dis TEXT, fklStateId INTEGER);
CREATE TABLE efTalukaMaster (pklTalukaId INTEGER, vsTaluka TEXT, fklDistrictId INTEGER);
CREATE TABLE eflearnermaster (pklLearnerId INTEGER, vsLearnerCode TEXT, vsFname TEXT, vsMname TEXT, vsLname TEXT, vsCertName TEXT, dtDob DATETIME, vsGender TEXT, vsMobile TEXT, vsFormNo TEXT, solarLearnerId INTEGER, LearningStartDate DATETIME, LearningEndDate DATETIME, vsPhysically_Ch TEXT);
CREATE TABLE eflearnercoursedtls (pklCenterId INTEGER, fklLearnerId INTEGER, fklBatchId INTEGER, vsLearnerExam TEXT);
CREATE TABLE effingermaster (pklFingerId INTEGER, vsFingerName TEXT, vsFingerTag TEXT);
CREATE TABLE eflearnerfingerdtls (pklLearnerFingerId INTEGER PRIMARY KEY AUTOINCREMENT, fklLearnerId INTEGER, fklFingerId INTEGER, vsFPData TEXT, dtCaptureDate DATETIME, bUsedForAttendance YESNO NOT NULL DEFAULT 0, bUploaded YESNO NOT NULL DEFAULT 0, lSolarLearnerFingerId INTEGER, dtUploadDate DATETIME, vsPersonRole TEXT);
CREATE TABLE eflearnerattendancedtls (pklLearnerAttendanceId INTEGER PRIMARY KEY AUTOINCREMENT, fklLearnerId INTEGER, fklFingerId INTEGER, dtAttendanceDate DATETIME, vsStatus TEXT, lSolarLearnerFingerId INTEGER, vsMode TEXT, bUploaded YESNO NOT NULL DEFAULT 0, dtUploadDate DATETIME, vsPersonRole TEXT, lSmsSent INTEGER DEFAULT 0, dtSmsSentDate DATETIME);
CREATE TABLE efemployeemaster (pklemployeeid INTEGER, vsname TEXT, vsgender TEXT, dtDob DATETIME, vsemailid TEXT, vsmobileno TEXT, vsHRName TEXT);
CREATE TABLE efcenterhrdtls (pklHRDtlsId INTEGER, vsHRName TEXT, vsHrPost TEXT);

INSERT INTO effingermaster (pklFingerId, vsFingerName, vsFingerTag) VALUES
 (1, 'Right Thumb', 'RightThumb'), (2, 'Right Index Finger', 'RightIndexFinger'), (3, 'Right Middle Finger', 'RightMiddleFinger'),
 (4, 'Right Ring Finger', 'RightRingFinger'), (5, 'Right Little Finger', 'RightLittleFinger'), (6, 'Left Thumb', 'LeftThumb'),
 (7, 'Left Index Finger', 'LeftIndexFinger'), (8, 'Left Middle Finger', 'LeftMiddleFinger'), (9, 'Left Ring Finger', 'LeftRingFinger'),
 (10, 'Left Little Finger', 'LeftLittleFinger');
