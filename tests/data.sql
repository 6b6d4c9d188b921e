-- The tests' own rows, made anew before each run. Their codes all start with TST.
DELETE FROM damage_line WHERE stc_code LIKE 'TST%';
DELETE FROM damage_entry WHERE stc_code LIKE 'TST%';
DELETE FROM order_marking WHERE stc_code LIKE 'TST%';
DELETE FROM item WHERE itc_code LIKE 'TST%';
DELETE FROM item_category WHERE mcc_code LIKE 'TST%';
DELETE FROM outlet WHERE ou_code LIKE 'TST%';
DELETE FROM supplier WHERE suc_code LIKE 'TST%';
DELETE FROM store WHERE stc_code LIKE 'TST%';

INSERT INTO store VALUES ('TSTS', 'main store');
INSERT INTO supplier VALUES ('TSTA', 'acme pharma&co', '12 mill road', 'north town', 'ravi kumar'),
                            ('TSTN', 'no lines ltd', NULL, NULL, NULL);
INSERT INTO outlet VALUES ('TSTO1', 'casualty'), ('TSTO2', 'ward five');
INSERT INTO item_category VALUES ('TSTC', 'TAB');
INSERT INTO item VALUES ('TSTI1', 'Paracetamol 500', 'TSTC'), ('TSTI2', 'Ibuprofen 400', 'TSTC'),
                        ('TSTI3', 'Cetirizine 10', 'TSTC');
INSERT INTO order_marking (stc_code, suc_code, ou_code, itc_code, orn_qoh, orn_phqoh, orn_manual, orn_free, pdn_rate)
VALUES ('TSTS', 'TSTA', 'TSTO2', 'TSTI3', 5, 1, 20, 2, 3.25),
       ('TSTS', 'TSTA', 'TSTO1', 'TSTI1', 40, 6, 100, 10, 1.5),
       ('TSTS', 'TSTA', 'TSTO1', 'TSTI2', 0, 3, 50, 0, 2.75);
INSERT INTO damage_entry VALUES ('TSTS', 'D1', '2026-03-07');
INSERT INTO damage_line (stc_code, dmd_slno, itc_code, itc_batchno, itd_expdate, dan_qty, itn_prate, dan_amount)
VALUES ('TSTS', 'D1', 'TSTI1', 'B100', '05/2027', 1.5, 6.93, 10.40),
       ('TSTS', 'D1', 'TSTI2', 'B200', '11/2028', 2, 5.20, 10.40);
