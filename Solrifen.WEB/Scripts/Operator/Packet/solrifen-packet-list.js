// Pack list (Sn/Index, Sn/Batch): the table with its filters, and the printed-only list.
solrifenPackageList("package-table", "package-filters");
solrifenPrintedOnly();
