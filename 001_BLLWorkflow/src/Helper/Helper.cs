/*
 * Declares the template-engine contract that the request services take in their constructors and
 * pass to their base class. It has one method to render a body with a model and one to strip HTML,
 * plus a plan enum.
 */
using Models.Workflow;
using System.Net.Mail;
using EASendMail;
using RazorEngine;
using RazorEngine.Templating;
using RestSharp;
using SharedKernel.Global;
using Models.Workflow.Resource;
using System.Transactions;
using System.Security.Cryptography;
using System.Security.Claims;
using DAL.Workflow;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using Logging;
using Microsoft.Extensions.Hosting;

namespace BLL.Workflow.Helper
{
    public interface IRazorTemplateEngine
    {
        string RazorParse(string body, object model);
        string HTMLStripper(string body);
    }
    public enum AzureServicePlanEnum
    {
        Plan1=1
    }
}
