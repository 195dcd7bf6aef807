/*
 * Database subclass that only forwards an optional connection string name to its base constructor.
 */
namespace Water.DA {
    using System;

    class GenericDatabase : Database {
        public GenericDatabase()
        {

        }
        public GenericDatabase(String connectionStringName)
            : base(connectionStringName)
        {

        }
        
    }
}
