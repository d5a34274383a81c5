// Wrapper card: Pack and Repack of the packs added and checked.
card.confirm();
