-- Schema of the PG database and the Manager's database (MariaDB stands in for SQL Server)
CREATE TABLE tblProductMaster (nProductCode INT PRIMARY KEY, sProductName VARCHAR(50));
INSERT INTO tblProductMaster VALUES (1, 'NSE Cash'), (2, 'NSE F&O'), (3, 'BSE Cash'), (7, 'MCX'), (8, 'NCDEX');

CREATE TABLE tblProductPeriodicity (nProductCode INT, sManagerVersion VARCHAR(10), nPGPeriodicityId INT);
INSERT INTO tblProductPeriodicity VALUES (1, '9.0', 1), (1, '9.0', 2), (2, '9.0', 1), (3, '9.0', 1);

CREATE TABLE tblFundWithdrawalRequest (sTxnRefNo VARCHAR(30) PRIMARY KEY, sClientId VARCHAR(20), sGroupId VARCHAR(20),
    nProductCode INT, nAmount DECIMAL(18, 2), cStatus CHAR(1) DEFAULT 'P', dRequestDate DATETIME DEFAULT NOW(),
    sBankId VARCHAR(20), sBankAccountNo VARCHAR(30));

CREATE TABLE tblFundPeriodicityMapping (nProductCode INT, nPeriodicity INT, sDealerId VARCHAR(20), sGroupId VARCHAR(20),
    nAmount BIGINT, sTxnRefNo VARCHAR(30), cIsWithdrawal CHAR(1), sCreatedBy VARCHAR(20), sManagerVersion VARCHAR(10));

CREATE TABLE tblFundAllocationRequest (nProductCode INT, sDealerId VARCHAR(20), nAmount DOUBLE, sTxnRefNo VARCHAR(30),
    sSource VARCHAR(10), sCreatedBy VARCHAR(20), sGroupId VARCHAR(20), nPeriodicity INT, nSentToManager INT);

-- Expired is 1 while the request may still be cancelled, that is, on the day it was made
CREATE PROCEDURE stp_PGGetFundWithdrawalRequests(pClientId VARCHAR(20), pGroupId VARCHAR(20), pFromDate INT, pToDate INT, pStatus CHAR(1), pFlag INT)
    SELECT DATE_FORMAT(r.dRequestDate, '%d-%m-%Y %H:%i') AS RequestDate, r.sTxnRefNo, r.nProductCode AS ProductCode,
        p.sProductName AS Product, r.nAmount, IF(DATE(r.dRequestDate) = CURDATE(), 1, 0) AS Expired,
        CASE r.cStatus WHEN 'P' THEN 'PENDING' WHEN 'A' THEN 'ACCEPTED' WHEN 'R' THEN 'REJECTED' ELSE 'CANCELLED' END AS Status,
        r.sBankId, r.sBankAccountNo, r.sClientId, r.sGroupId
    FROM tblFundWithdrawalRequest r LEFT JOIN tblProductMaster p ON p.nProductCode = r.nProductCode
    WHERE r.sClientId = pClientId AND r.sGroupId = pGroupId AND (pStatus = '' OR r.cStatus = pStatus)
        AND (pFromDate = 0 OR DATE_FORMAT(r.dRequestDate, '%Y%m%d') BETWEEN pFromDate AND pToDate)
    ORDER BY r.dRequestDate DESC, r.sTxnRefNo;

CREATE PROCEDURE stp_PGUpdateFundWithdrawalStatus(pClientId VARCHAR(20), pTxnRefNo VARCHAR(30), pStatus CHAR(1), pFlag INT)
    UPDATE tblFundWithdrawalRequest SET cStatus = pStatus WHERE sClientId = pClientId AND sTxnRefNo = pTxnRefNo AND cStatus = 'P';

CREATE PROCEDURE stp_PGGetDetailsForAllocation(pClientId VARCHAR(20), pTxnRefNo VARCHAR(30))
    SELECT nProductCode AS nFromProductCode, sClientId, sGroupId, nAmount FROM tblFundWithdrawalRequest
    WHERE sClientId = pClientId AND sTxnRefNo = pTxnRefNo AND cStatus = 'P';

CREATE PROCEDURE stp_GetMappedPeriodicity(pProductCode INT, pManagerVersion VARCHAR(10))
    SELECT nPGPeriodicityId FROM tblProductPeriodicity WHERE nProductCode = pProductCode AND sManagerVersion = pManagerVersion;

CREATE PROCEDURE stp_PGInsertFundPeriodicityMapping(pProductCode INT, pPeriodicity INT, pDealerId VARCHAR(20), pGroupId VARCHAR(20),
    pAmount BIGINT, pTxnRefNo VARCHAR(30), pIsWithdrawal CHAR(1), pCreatedBy VARCHAR(20), pManagerVersion VARCHAR(10))
    INSERT INTO tblFundPeriodicityMapping VALUES (pProductCode, pPeriodicity, pDealerId, pGroupId, pAmount, pTxnRefNo, pIsWithdrawal, pCreatedBy, pManagerVersion);

CREATE PROCEDURE stp_PGInsertFundAllocationRequest(pProductCode INT, pDealerId VARCHAR(20), pAmount DOUBLE, pTxnRefNo VARCHAR(30),
    pSource VARCHAR(10), pCreatedBy VARCHAR(20), pGroupId VARCHAR(20), pPeriodicity INT, pSentToManager INT)
    INSERT INTO tblFundAllocationRequest VALUES (pProductCode, pDealerId, pAmount, pTxnRefNo, pSource, pCreatedBy, pGroupId, pPeriodicity, pSentToManager);
