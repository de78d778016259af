-- Database of the traffic profiles, attack limits and published results.
CREATE DATABASE IF NOT EXISTS proiect_ap;
USE proiect_ap;

-- One traffic type ("TCP 80", "UDP", "ICMP", ...) and its three daily periods: start hour,
-- end hour and limit (bytes per pass; packets per pass for ICMP). Read by position.
CREATE TABLE IF NOT EXISTS profiluri (
    trafic VARCHAR(50) NOT NULL PRIMARY KEY,
    perioada1_ora_incepere INT NOT NULL,
    perioada1_ora_terminare INT NOT NULL,
    perioada1_limita INT NOT NULL,
    perioada2_ora_incepere INT NOT NULL,
    perioada2_ora_terminare INT NOT NULL,
    perioada2_limita INT NOT NULL,
    perioada3_ora_incepere INT NOT NULL,
    perioada3_ora_terminare INT NOT NULL,
    perioada3_limita INT NOT NULL
);

-- Attack name (PORTSCAN, SYN, UDP_FLOOD) and its limit.
CREATE TABLE IF NOT EXISTS parametri (
    atac VARCHAR(50) NOT NULL PRIMARY KEY,
    limita INT NOT NULL
);

-- Published rules and alerts; port stays empty for ICMP rules and for alerts.
CREATE TABLE IF NOT EXISTS rezultate (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    sursa VARCHAR(15) NOT NULL,
    destinatie VARCHAR(15) NOT NULL,
    port INT NULL,
    tip VARCHAR(50) NOT NULL,
    limita INT NOT NULL,
    pachete INT NOT NULL,
    data DATETIME NOT NULL
);

CREATE USER IF NOT EXISTS 'proiect_ap'@'localhost' IDENTIFIED BY 'proiect_ap';
GRANT ALL PRIVILEGES ON proiect_ap.* TO 'proiect_ap'@'localhost';
