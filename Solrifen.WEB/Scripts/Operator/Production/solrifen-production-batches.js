// Order form: the batch serial settings (length, prefix, alphabet, letters) are plain form fields; nothing runs here.
