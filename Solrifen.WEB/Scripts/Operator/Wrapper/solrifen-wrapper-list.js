// Wrapper list: the table (GetListAjax) with its filters; the serial opens the card.
solrifenPackageList("package-table", "package-filters");
