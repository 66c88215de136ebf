for $b in doc("BooksDoc")/bookstore/book return concat($b/title, " by ", doc("AuthorsDoc")/authors/author[@id = $b/@author]/name)
