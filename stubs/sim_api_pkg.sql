-- Stand-in for the Oracle package SIM_API_PKG on PostgreSQL 15: a table for each routine, and functions
-- named as the routines, with the delegates' parameter names, so that arguments bind by name.
CREATE SCHEMA sim_api_pkg;
SET search_path = sim_api_pkg;
CREATE TABLE factura (empgrupo_cod text, emp_cod text, cfivalibro_cod text, factutipo_cod text, n_factura numeric, f_factura timestamp(0));
CREATE FUNCTION dame_f_factura(p_empgrupo_cod text, p_emp_cod text, p_cfivalibro_cod text, p_factutipo_cod text, p_n_factura numeric, OUT p_f_factura timestamp(0)) RETURN (SELECT f_factura FROM factura WHERE (empgrupo_cod, emp_cod, cfivalibro_cod, factutipo_cod, n_factura) = (p_empgrupo_cod, p_emp_cod, p_cfivalibro_cod, p_factutipo_cod, p_n_factura));
CREATE TABLE plantilla (empgrupo_cod text, emp_cod text, modulo text, doctip text, opcion text, tip_vc text, plantilla text);
CREATE FUNCTION dame_plantilla(p_empgrupo_cod text, p_emp_cod text, p_modulo text, p_doctip text, p_opcion text, p_tip_vc text, OUT p_plantilla text) RETURN (SELECT plantilla FROM plantilla WHERE (empgrupo_cod, emp_cod, modulo, doctip, opcion, tip_vc) = (p_empgrupo_cod, p_emp_cod, p_modulo, p_doctip, p_opcion, p_tip_vc));
CREATE TABLE pedidos (empgrupo_cod text, emp_cod text, tip_vc text, ggpedtip_cod text, n_pedido numeric, ggalbtip_cod text, ggalbtip_des text,
	n_albaran numeric, n_segredur numeric, f_albaran timestamp(0), n_lineas numeric, importe numeric, factutipo_cod text, factutipo_des text, n_factura numeric);
CREATE FUNCTION dame_pedidos(p_empgrupo_cod text, p_emp_cod text, p_tip_vc text, p_ggpedtip_cod text, n_pedido numeric, p_opciones text) RETURNS SETOF pedidos BEGIN ATOMIC
	SELECT * FROM pedidos p WHERE (empgrupo_cod, emp_cod, tip_vc, ggpedtip_cod, p.n_pedido) = (p_empgrupo_cod, p_emp_cod, p_tip_vc, p_ggpedtip_cod, dame_pedidos.n_pedido) ORDER BY n_albaran;
END;
INSERT INTO factura VALUES ('01', '01', 'V', 'FV', 1001, '2026-03-15 10:30');
INSERT INTO plantilla VALUES ('01', '01', 'VENTAS', 'ALBARAN', 'IMPRIMIR', 'V', 'albaran_ventas.rpt');
INSERT INTO pedidos VALUES ('01', '01', 'V', 'PV', 500, 'AV', 'Albarán de venta', 7001, 900001, '2026-03-10', 3, 150.25, 'FV', 'Factura de venta', 1001),
	('01', '01', 'V', 'PV', 500, 'AV', 'Albarán de venta', 7002, 900002, '2026-03-12', 1, 20, NULL, NULL, NULL);
