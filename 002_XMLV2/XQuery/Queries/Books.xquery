doc("BooksDoc")/bookstore/book[price < 20]/title
