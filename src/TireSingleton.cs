/*
 * Holds one process-wide TireModels behind a lazily created singleton. Every caller of getTire
 * works on the same registry until setTire replaces it.
 */
using System;

namespace EOL_Win
{
    /// <summary>
    ///Singleton classe refente pneu
    /// </summary>
    public class TireSingleton
    {
        /// <summary>
        /// Lazy's default mode creates the instance only once, even under concurrent first access.
        /// </summary>
        private static readonly Lazy<TireSingleton> lazy = new Lazy<TireSingleton>(() => new TireSingleton());
        private static TireModels _tire;
        private TireSingleton()
        {
            _tire = new TireModels();
        }
        public static TireSingleton Instance
        {
            get
            {
                return lazy.Value;
            }
        }
        public void setTire(TireModels tire)
        {
            _tire = tire;
        }
        public TireModels getTire()
        {
            return _tire;
        }

    }
}
