namespace Lanvoza.SystemServices
{
    using System;
    using System.Xml;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// A business object an application event is about (an order, a product).
    /// </summary>
    public interface IBizObject
    {
    }

    /// <summary>
    /// What an application event carries besides its object.
    /// </summary>
    public class HiEventArgs : EventArgs
    {
        private string description;

        public HiEventArgs()
        {
        }

        public HiEventArgs(string description)
        {
            this.description = description;
        }

        public string Description
        {
            get { return this.description; }
        }
    }

    public delegate void OrderEventHandler(string orderId, IBizObject bizObject, HiEventArgs e);

    public delegate void ProductEventHandler(IBizObject bizObject, HiEventArgs e);

    /// <summary>
    /// A module of the configuration file (&lt;Modules&gt;&lt;add name="..." type="Class, Assembly"/&gt;&lt;/Modules&gt;)
    /// that subscribes to the application events in Init.
    /// </summary>
    public interface IHiModule
    {
        void Init(HiApplication hia, XmlNode node);
    }

    /// <summary>
    /// The application events of the shop (an order paid or finished, a product viewed or its stock
    /// changed), with the modules of the configuration file subscribed to them.
    /// </summary>
    public sealed class HiApplication
    {
        private static HiApplication instance;
        private static readonly object instanceLock = new object();

        public event OrderEventHandler OrderPaid;

        public event OrderEventHandler OrderFinished;

        public event ProductEventHandler ViewProduct;

        public event ProductEventHandler ProductStockUpdate;

        public event ProductEventHandler ProductUpdate;

        private HiApplication()
        {
        }

        /// <summary>
        /// The application, with every module of the configuration file initialized once.
        /// </summary>
        public static HiApplication Instance()
        {
            if (instance == null)
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        HiApplication application = new HiApplication();
                        XmlNode modules = HiConfiguration.GetConfig().Document.SelectSingleNode("/Lanvoza/Modules");
                        if (modules != null)
                        {
                            foreach (XmlNode node in modules.SelectNodes("add"))
                            {
                                Type type = Type.GetType(node.Attributes["type"].Value, false);
                                IHiModule module = (type == null) ? null : (Activator.CreateInstance(type) as IHiModule);
                                if (module != null)
                                {
                                    module.Init(application, node);
                                }
                            }
                        }
                        instance = application;
                    }
                }
            }
            return instance;
        }

        public void ExecuteOrderPaid(string orderId, IBizObject order)
        {
            if (this.OrderPaid != null)
            {
                this.OrderPaid(orderId, order, new HiEventArgs());
            }
        }

        public void ExecuteOrderFinished(string orderId, IBizObject order)
        {
            if (this.OrderFinished != null)
            {
                this.OrderFinished(orderId, order, new HiEventArgs());
            }
        }

        public void ExecuteViewProduct(IBizObject product)
        {
            if (this.ViewProduct != null)
            {
                this.ViewProduct(product, new HiEventArgs());
            }
        }

        public void ExecuteProductStockUpdate(IBizObject product)
        {
            if (this.ProductStockUpdate != null)
            {
                this.ProductStockUpdate(product, new HiEventArgs());
            }
        }

        public void ExecuteProductUpdate(IBizObject product)
        {
            if (this.ProductUpdate != null)
            {
                this.ProductUpdate(product, new HiEventArgs());
            }
        }
    }
}
