// Pallet card (Pallet/View): linked objects, unpack, delete, Pack and Repack.
var card = solrifenCard();
card.confirm();
