CREATE TABLE regions (region_id INT PRIMARY KEY, region_name VARCHAR(25));
CREATE TABLE countries (country_id CHAR(2) PRIMARY KEY, country_name VARCHAR(40) COLLATE utf8mb4_bin, region_id INT);
CREATE TABLE locations (location_id INT PRIMARY KEY, street_address VARCHAR(40), postal_code VARCHAR(12), city VARCHAR(30), state_province VARCHAR(25), country_id CHAR(2));
CREATE TABLE departments (department_id INT PRIMARY KEY, department_name VARCHAR(30), manager_id INT, location_id INT);
CREATE TABLE employees (employee_id INT PRIMARY KEY, first_name VARCHAR(20), last_name VARCHAR(25), email VARCHAR(25), hire_date DATE, job_id VARCHAR(10), salary DECIMAL(8,2), manager_id INT, department_id INT);
CREATE TABLE menu (id INT PRIMARY KEY, parentid INT, name VARCHAR(50), url VARCHAR(100), isleaf CHAR(1));
