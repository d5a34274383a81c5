// Pallet card: a package to put in, checked by its scanned serial (AddChildAjax).
card.addChild();
