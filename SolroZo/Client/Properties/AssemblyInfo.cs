// log4net takes its configuration from the program's config file (App.config, SolroZo.dll.config).
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
