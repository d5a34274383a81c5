// Case list: a new package in the batch typed, made by the line service (CreateAjax).
solrifenPackageCreate();
