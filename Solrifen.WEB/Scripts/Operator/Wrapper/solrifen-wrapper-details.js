// Wrapper card (Wrapper/View): linked objects, out of its case, unpack, delete.
var card = solrifenCard();
