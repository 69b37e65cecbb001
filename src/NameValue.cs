/*
 * Immutable pair of a name and a value, both set once in the constructor and exposed read-only.
 */
namespace EOL_Win
{
    public class NameValue
    {
        private string name;

        private string value;

        public NameValue(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public string Name { get { return name; } }

        public string Value { get { return value; } }

    }

}
