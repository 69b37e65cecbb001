/*
 * Fixed option lists for the module type and model selectors, built fresh for each Models
 * instance.
 */
using System.Collections.Generic;

namespace EOL_Win
{
    public class Models
    {
        public List<string> codeModels;

        public List<string> ABSModels;

        public List<string> TSModels;

        public List<string> EBSModels;

        public Models()
        {
            // codeModels starts with Nenhum, and the ABS and TS lists start with Modelo ahead of
            // the model codes; EBSModels has no such first entry.
            codeModels = new List<string>() {
                "Nenhum",
                "ABS",
                "TS"
            };

            ABSModels = new List<string>() {
                "Modelo",
                "2S/2M",
                "4S/2M",
                "4S/3M"
            };

            TSModels = new List<string>() {
                "Modelo",
                "TS"
            };

            EBSModels = new List<string>() {
                "EBS"
            };
        }
    }
}
