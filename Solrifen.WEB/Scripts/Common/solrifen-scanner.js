// Talks to the SignalR scanner service (ScannerUrl), an outside program that nothing here holds or calls; a typed code goes through the scan field (Shared/_Scan).
