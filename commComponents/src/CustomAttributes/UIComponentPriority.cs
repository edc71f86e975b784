using System;

namespace commComponents.CustomAttributes
{
    /// <summary>
    /// Attributo per priorità oggetti
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property |
            AttributeTargets.Field, AllowMultiple = true)]
    public class UIComponentPriority : System.Attribute
    {
        /// <summary>
        /// gruppo
        /// </summary>
        private int _group;

        /// <summary>
        /// priorità
        /// </summary>
        private int _priority;

        /// <summary>
        /// visibile in menu
        /// </summary>
        private bool _showInAddMenu;

        /// <summary>
        /// max istanze
        /// </summary>
        private int _max_instances;

        /// <summary>
        /// Costruttore di default
        /// </summary>
        /// <param name="group"></param>
        /// <param name="priority"></param>
        public UIComponentPriority(int group, int priority)
        {
            _group = group;
            _priority = priority;
            _showInAddMenu = true;
            _max_instances = 0;
        }

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="group"></param>
        /// <param name="priority"></param>
        /// <param name="show"></param>
        public UIComponentPriority(int group, int priority, bool show)
        {
            _group = group;
            _priority = priority;
            _showInAddMenu = show;
            _max_instances = 0;
        }

        /// <summary>
        /// costruttore
        /// </summary>
        /// <param name="group"></param>
        /// <param name="priority"></param>
        /// <param name="max_inst"></param>
        public UIComponentPriority(int group, int priority, int max_inst)
        {
            _group = group;
            _priority = priority;
            _showInAddMenu = true;
            _max_instances = max_inst;
        }

        /// <summary>
        /// getter gruppo
        /// </summary>
        public int group
        {
            get { return _group; }
        }

        /// <summary>
        /// getter priorità
        /// </summary>
        public int priority
        {
            get { return _priority; }
        }

        /// <summary>
        /// getter max instances
        /// </summary>
        public int max_instances
        {
            get { return _max_instances; }
        }

        /// <summary>
        /// getter visibilità
        /// </summary>
        public bool showInMenu
        {
            get { return _showInAddMenu; }
        }

    }
}
