/*
 * Holds the module model chosen from a button, a menu string and a callback, and shares one such
 * holder across the program through a lazily created singleton. Calling setModel on the singleton
 * stores the model and then invokes the callback with the stored menu string, so setCallback must
 * be called before setModel.
 */
using System;

namespace EOL_Win
{
    public delegate void Callback(string menu);

    class ModelButton
    {
        public string _menu;

        public DispModels _model = new DispModels();

        public Callback _callback;

        public DispModels getModel()
        {
            return _model;
        }

        public void setModel(DispModels model)
        {
            _model = model;
        }        

        public string getMenu()
        {
            return _menu;
        }

        public void setMenu(string menu)
        {
            _menu = menu;
        }

        public Callback getCallBack()
        {
            return _callback;
        }

        public void setCallback(Callback callback)
        {
            _callback = callback;
        }
    }

    class ModelSingleton
    {
        // Variáveis
        #region
        private static readonly Lazy<ModelSingleton> lazy = new Lazy<ModelSingleton>(() => new ModelSingleton());

        /// <summary>
        /// Static and assigned only in the private constructor, which the Lazy runs once on first
        /// access to Instance, so every caller reads and writes the same holder.
        /// </summary>
        private static ModelButton _model;

        public static string nameCOM;
        #endregion

        private ModelSingleton()
        {
            _model = new ModelButton();
        }

        public static ModelSingleton Instance { get { return lazy.Value; } }

        /// <summary>
        /// Pega o modelo que o botão escolheu (Modelo ABS, Modelo TS, etc)
        /// </summary>
        /// <returns></returns>
        public DispModels getModel()
        {
            return _model.getModel();
        }

        /// <summary>
        /// Coloca o modelo que o botão escolheu (Modelo ABS, Modelo TS, etc)
        /// </summary>
        /// <returns></returns>
        public void setModel(DispModels model)
        {
            _model.setModel(model);
            // Invokes the stored callback with the current menu string; if setCallback was never
            // called, the callback is null and this call throws a NullReferenceException.
            _model.getCallBack()(_model.getMenu());
        }

        public void setCallback(Callback callback)
        {
            _model.setCallback(callback);
        }

        public void setMenu(string menu)
        {
            _model._menu = menu;
        }
    }
}
