/*
 * Describes one checked value: minimum, set and maximum integers, a text label, a pass flag and an
 * index.
 */
namespace EOL_Win
{
    public class Parameters
    {
        protected int minValueCheck;
        protected int setValueCheck;
        protected int maxValueCheck;
        protected string setLabelCheck;
        protected bool approved;
        protected int index;

        public int MinValueCheck { get => minValueCheck; set => minValueCheck = value; }
        public int SetValueCheck { get => setValueCheck; set => setValueCheck = value; }
        public int MaxValueCheck { get => maxValueCheck; set => maxValueCheck = value; }
        public bool Approved { get => approved; set => approved = value; }
        public string SetLabelCheck { get => setLabelCheck; set => setLabelCheck = value; }
        public int GetIndex { get => index; set => index = value; }

        /// <summary>
        /// A new entry starts unapproved, with zero limits and an empty label, so a recipe reads as
        /// failing until something sets Approved.
        /// </summary>
        public Parameters()
        {
            minValueCheck = 0;
            maxValueCheck = 0;
            setValueCheck = 0;
            approved = false;
            setLabelCheck = "";
            index = 0;
        }
    }
}
