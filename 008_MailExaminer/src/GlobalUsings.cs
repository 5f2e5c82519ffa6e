// The storage framework's column holders are one namespace (Table_Column); the files name them as Table_Column.X.
global using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
