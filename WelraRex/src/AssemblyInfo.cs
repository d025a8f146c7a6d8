// The service logs through log4net, configured by the log4net section of WelraRex.exe.config.
[assembly: log4net.Config.XmlConfigurator]
