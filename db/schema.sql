-- The tables that the store print page reads. Loaded once, when the database is made.

CREATE TABLE store (
    stc_code  varchar(20) PRIMARY KEY,
    stc_desc  varchar(100) NOT NULL
);

CREATE TABLE supplier (
    suc_code  varchar(20) PRIMARY KEY,
    suc_name  varchar(100) NOT NULL,
    address1  varchar(100),
    address2  varchar(100),
    contact   varchar(50)
);

CREATE TABLE outlet (
    ou_code   varchar(20) PRIMARY KEY,
    ouc_desc  varchar(100) NOT NULL
);

CREATE TABLE item_category (
    mcc_code   varchar(20) PRIMARY KEY,
    mcc_alias  varchar(50) NOT NULL
);

CREATE TABLE item (
    itc_code  varchar(20) PRIMARY KEY,
    itc_desc  varchar(100) NOT NULL,
    mcc_code  varchar(20) NOT NULL REFERENCES item_category
);

-- A purchase order marking line: the quantity of an item marked for an outlet, to be bought from
-- a supplier by a store.
CREATE TABLE order_marking (
    orn_id      serial PRIMARY KEY,
    stc_code    varchar(20) NOT NULL REFERENCES store,
    suc_code    varchar(20) NOT NULL REFERENCES supplier,
    ou_code     varchar(20) NOT NULL REFERENCES outlet,
    itc_code    varchar(20) NOT NULL REFERENCES item,
    orn_qoh     numeric(12,2) NOT NULL DEFAULT 0,
    orn_phqoh   numeric(12,2) NOT NULL DEFAULT 0,
    orn_manual  numeric(12,2) NOT NULL DEFAULT 0,
    orn_free    numeric(12,2) NOT NULL DEFAULT 0,
    pdn_rate    numeric(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE damage_entry (
    stc_code  varchar(20) NOT NULL REFERENCES store,
    dmd_slno  varchar(20) NOT NULL,
    dmd_date  date NOT NULL,
    PRIMARY KEY (stc_code, dmd_slno)
);

CREATE TABLE damage_line (
    dan_id       serial PRIMARY KEY,
    stc_code     varchar(20) NOT NULL,
    dmd_slno     varchar(20) NOT NULL,
    itc_code     varchar(20) NOT NULL REFERENCES item,
    itc_batchno  varchar(30),
    itd_expdate  varchar(20),
    dan_qty      numeric(12,2) NOT NULL,
    itn_prate    numeric(12,2) NOT NULL,
    dan_amount   numeric(12,2) NOT NULL,
    FOREIGN KEY (stc_code, dmd_slno) REFERENCES damage_entry
);

CREATE TABLE currency (
    currancy      varchar(30) NOT NULL,
    coinnotation  varchar(30) NOT NULL
);
INSERT INTO currency VALUES ('Rupees', 'Paise');

-- The hospital's own details, printed at the head of every print: edit this row.
CREATE TABLE hospital (
    hospital_name     varchar(100) NOT NULL,
    hospital_address  varchar(200) NOT NULL
);
INSERT INTO hospital VALUES ('Your Hospital', 'Its Address');
