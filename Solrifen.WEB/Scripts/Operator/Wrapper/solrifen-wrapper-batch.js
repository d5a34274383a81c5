// Wrapper list: the printed-only list (GetPrintedOnlyAjax), of the page's batch when there is one.
solrifenPrintedOnly();
