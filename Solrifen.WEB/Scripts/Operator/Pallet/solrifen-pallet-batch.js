// Pallet list of one batch (Pallet/Batch): the batch is a filter field the server renders; Pallet has no printed-only list, so nothing runs here.
