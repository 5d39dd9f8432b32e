/*
 * Describes lookups that pull values from an outside database. LookupModel keeps the connection
 * details as one connection string. LookupItemizedModel splits those details into server,
 * database, sign-in mode, user name and password. Both carry the same select and lookup queries.
 * LookupFieldModel links one column to a lookup through a LookupID value.
 */
namespace Cabinet.Portable.Models
{
    public class LookupModel
    {
        public int LookupID { get; set; }
        public string Name { get; set; }
        public string ConnectionType { get; set; }
        public string ConnectionString { get; set; }
        public string SelectQuery { get; set; }
        public string LookupQuery { get; set; }
    }

    public class LookupItemizedModel
    {
        public int LookupID { get; set; }
        public string Name { get; set; }
        public string ConnectionType { get; set; }
        public string Server { get; set; }
        public string Database { get; set; }
        public bool WindowsAuthentication { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SelectQuery { get; set; }
        public string LookupQuery { get; set; }
    }

    public class LookupFieldModel
    {
        public int LookupFieldID { get; set; }
        public int LookupID { get; set; }
        public int LookupType { get; set; }
        public bool IsPrimary { get; set; }
        public bool IsSelection { get; set; }
        /// <summary>
        /// Column of the lookup that this field reads or fills.
        /// </summary>
        public string LookupCol { get; set; }
        public int FK1 { get; set; }
        public int FK2 { get; set; }
        public int FK3 { get; set; }
        public int FK4 { get; set; }
        public int FK5 { get; set; }
    }
}
