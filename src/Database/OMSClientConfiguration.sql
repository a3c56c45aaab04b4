-- OMS sessions that InfoReceiverConfig.ReadDBOMSConnectionInfo reads in DB mode (MariaDB/MySQL).
CREATE TABLE IF NOT EXISTS OMSClientConfiguration
(
    OMSId INT NOT NULL PRIMARY KEY,
    OMSServerIP VARCHAR(64) NOT NULL,
    PortNumber INT NOT NULL,
    Attempts INT NOT NULL,
    KeepAliveTicks INT NOT NULL,
    ReConnectOnDisconnect BOOLEAN NOT NULL
);

DROP PROCEDURE IF EXISTS stp_GetOMSClientConfiguration;
CREATE PROCEDURE stp_GetOMSClientConfiguration()
    SELECT OMSServerIP, PortNumber, Attempts, KeepAliveTicks, ReConnectOnDisconnect, OMSId
    FROM OMSClientConfiguration
    ORDER BY OMSId;
