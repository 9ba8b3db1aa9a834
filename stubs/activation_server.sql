-- Stand-in for the vendor's activation server (a licence server): the tables and columns that
-- PriteNor's Activation reads, and no serial rows, ever, so every activation is refused.
CREATE DATABASE IF NOT EXISTS activation_store;
USE activation_store;
CREATE TABLE IF NOT EXISTS serials (serial VARCHAR(32) PRIMARY KEY, macid VARCHAR(32), macid2 VARCHAR(32));
CREATE TABLE IF NOT EXISTS orders_products (serial VARCHAR(32), upgraded VARCHAR(8));
CREATE TABLE IF NOT EXISTS products (products_model VARCHAR(32), version VARCHAR(32));
CREATE USER IF NOT EXISTS '<db-login>'@'%' IDENTIFIED BY '<db-password>';
GRANT SELECT, INSERT, UPDATE, DELETE ON activation_store.* TO '<db-login>'@'%';
