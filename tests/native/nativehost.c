/* The native host's part for the module tests: the CString accessor the managed halves import.
   A CString here is a pointer to its null-terminated UTF-16 text. */
const unsigned short *GetChars(const unsigned short **s) { return *s; }
