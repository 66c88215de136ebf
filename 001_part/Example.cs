// The server's part: exec getAuthorsByState 'CA'
Procs.getAuthorsByState(args[0]);
