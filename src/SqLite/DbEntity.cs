/*
 * Base classes for SQLite tables keyed by an integer: in one the caller sets the key, in the other
 * it is auto-incremented.
 */
using SQLite;

namespace SqLite {
    public abstract class DbEntity {
        [PrimaryKey]
        public int Key { get; set; }
    }
    public abstract class DbEntityKeyAuto {
        [PrimaryKey]
        [AutoIncrement]
        public int Key { get; set; }
    }
}
