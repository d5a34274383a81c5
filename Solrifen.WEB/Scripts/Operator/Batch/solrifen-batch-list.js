// Batch list (Batch/Index): the batches table with its filter form; the serial opens the batch card.
solrifenTable("batch-table", document.getElementById("batch-table").getAttribute("data-url"), {
    filters: "batch-filters",
    row: function (c) {
        return [c[0], solrifenLink(c[7], c[1]), solrifenEsc(c[2]), solrifenEsc(c[3]), c[4], solrifenSpan(c[6], c[5])];
    }
});
