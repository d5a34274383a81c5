// Batch card (Batch/View): the server renders its data, package counts and links; nothing runs here.
