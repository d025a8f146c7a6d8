/*
 * Exposes the repository lookup of the reports placed on a page, creating its own
 * ReportPageRepository unless one is passed in.
 */
using System;
using System.Collections.Generic;
using LS.DAL;
using LS.Models;

namespace LS.Controllers
{
    public class ReportPageController
    {
        private readonly  ReportPageRepository _pageRepository;

        public ReportPageController()
        {
            _pageRepository = new ReportPageRepository();
        }

        public ReportPageController(ReportPageRepository pageRepository)
        {
            // A null argument throws an ArgumentException whose message is the parameter name.
            _pageRepository = pageRepository ?? throw new ArgumentException(nameof(pageRepository));
        }

        public List<ReportPageReport> GetReportPageReportsByPageId(int pageId)
        {
            return _pageRepository.GetReportPageReportsByPageId(pageId);
        }
    }
}
