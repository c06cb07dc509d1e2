// The services name the DAL's ApplicationContext namespace (AppConfiguration, ConnectionManager)
// by its last part.
global using ApplicationContext = DAL.Workflow.ApplicationContext;
// The services name the ConfigParameter key enum also as ConfigParameterKeys and
// ConfigParametersKeys.
global using ConfigParameterKeys = DAL.Workflow.ConfigParameterKey;
global using ConfigParametersKeys = DAL.Workflow.ConfigParameterKey;
