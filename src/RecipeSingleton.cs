/*
 * Holds the one recipe shared across the application, created lazily on first access and starting
 * as an empty TestDevice; setRecipe replaces it for all readers.
 */
using System;
using System.Windows;

namespace EOL_Win
{
    public class RecipeSingleton
    {
        private static readonly Lazy<RecipeSingleton> lazy =
    new Lazy<RecipeSingleton>(() => new RecipeSingleton());

        public static RecipeSingleton Instance { get { return lazy.Value; } }

        private RecipeSingleton()
        {
            _recipe = new TestDevice();
        }

        private static TestDevice _recipe;

        public void setRecipe(TestDevice recipe)
        {
            _recipe = recipe;
        }

        public TestDevice getRecipe()
        {
            return _recipe;
        }

    }
}
