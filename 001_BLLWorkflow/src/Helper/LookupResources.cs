/*
 * Static lookup data for selection lists. Each getter builds a fresh list of LookupDto code and
 * name pairs, with names mostly taken from localized resource classes, so callers get the text of
 * the current resource culture and can't change one another's lists. The month and year lists
 * follow the application's Hijri or Gregorian setting read from ApplicationContext. The rest are
 * plain code and name pairs, day-of-week names, a numbered list of a given length, and a fixed map
 * from request type id to an icon class string with a fallback.
 */
using DAL.Workflow;

using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.FinancialRequests.Resource;
using Models.Workflow.Resource;

using System;
using System.Collections.Generic;

namespace BLL.Workflow.Helper
{
    public class LookupResources
    {
        /// <summary>
        /// Returned by GetRequestTypeIcon for any id missing from the icon map; the map's entry for
        /// id 19 holds the same string, so a result equal to this value doesn't show whether the id
        /// was found.
        /// </summary>
        private const string _defaultIcon = "fa-solid fa-file";

        /// <summary>
        /// Both calendars use codes 1 to 12, so a stored month code means a different month
        /// depending on the configuration flag at the time it is read.
        /// </summary>
        public static IReadOnlyList<LookupDto> GetMonths()
        {
            if (ApplicationContext.AppConfiguration.IsHijri)
            {
                return GetHijriMonths();
            }
            return GetGregorianMonths();
        }

        /// <summary>
        /// A new list is built on every call, so resource names are read at call time and nothing
        /// is shared between callers.
        /// </summary>
        private static IReadOnlyList<LookupDto> GetGregorianMonths() =>
            new List<LookupDto>
            {
                new LookupDto {LookupCode=1,LookupName=WorkflowCommonRes.January } ,
                new LookupDto {LookupCode=2,LookupName=WorkflowCommonRes.February},
                new LookupDto {LookupCode=3,LookupName=WorkflowCommonRes.March },
                new LookupDto {LookupCode=4,LookupName=WorkflowCommonRes.April },
                new LookupDto {LookupCode=5,LookupName=WorkflowCommonRes.May},
                new LookupDto {LookupCode=6,LookupName=WorkflowCommonRes.June },
                new LookupDto {LookupCode=7,LookupName=WorkflowCommonRes.July},
                new LookupDto {LookupCode=8,LookupName=WorkflowCommonRes.August},
                new LookupDto {LookupCode=9,LookupName=WorkflowCommonRes.September},
                new LookupDto {LookupCode=10,LookupName=WorkflowCommonRes.October},
                new LookupDto {LookupCode=11,LookupName=WorkflowCommonRes.November},
                new LookupDto {LookupCode=12,LookupName=WorkflowCommonRes.December}
            };

        private static IReadOnlyList<LookupDto> GetHijriMonths() =>
            new List<LookupDto>
            {
                new LookupDto {LookupCode=1,LookupName=WorkflowCommonRes.Moharram } ,
                new LookupDto {LookupCode=2,LookupName=WorkflowCommonRes.Safar},
                new LookupDto {LookupCode=3,LookupName=WorkflowCommonRes.Rabialawwal },
                new LookupDto {LookupCode=4,LookupName=WorkflowCommonRes.RabiAlThani },
                new LookupDto {LookupCode=5,LookupName=WorkflowCommonRes.JumadaAlAwwal},
                new LookupDto {LookupCode=6,LookupName=WorkflowCommonRes.JumadaAlThani },
                new LookupDto {LookupCode=7,LookupName=WorkflowCommonRes.Rajab},
                new LookupDto {LookupCode=8,LookupName=WorkflowCommonRes.Shaaban},
                new LookupDto {LookupCode=9,LookupName=WorkflowCommonRes.Ramadan},
                new LookupDto {LookupCode=10,LookupName=WorkflowCommonRes.Shawwal},
                new LookupDto {LookupCode=11, LookupName=WorkflowCommonRes.DhualQidah},
                new LookupDto {LookupCode=12 ,LookupName=WorkflowCommonRes.DhualHijjah}
            };

        /// <summary>
        /// Codes start at 0 here, unlike the month lists, so a code can't be read as a one-based
        /// position.
        /// </summary>
        public static IReadOnlyList<LookupDto> GetDirectionTypes() =>
            new List<LookupDto>
            {
                new LookupDto {LookupCode=0, LookupName =WorkflowCommonRes.DirectIN},
                new LookupDto {LookupCode=1, LookupName =WorkflowCommonRes.DirectOut}
            };

        /// <summary>
        /// Three codes, 0 to 2, in the order they will be shown.
        /// </summary>
        public static IReadOnlyList<LookupDto> GetOvertimeDependOnType() =>
            new List<LookupDto>
            {
                 new LookupDto { LookupCode = 0, LookupName = WorkflowCommonRes.DependOnAttendanceLabel },
                 new LookupDto { LookupCode = 1, LookupName = WorkflowCommonRes.DependOnVacationTimeLabel },
                 new LookupDto { LookupCode = 2, LookupName = WorkflowCommonRes.DependOnMissionpermissionLabel }
            };

        public static IReadOnlyList<LookupDto> GetAllowanceType() =>
            new List<LookupDto>
            {
                new LookupDto{LookupCode=0, LookupName=WorkflowCommonRes.Mony},
                new LookupDto{LookupCode=1, LookupName=WorkflowCommonRes.Balance},
                new LookupDto{LookupCode=2, LookupName=WorkflowCommonRes.MoneyAndBalance}
            };

        /// <summary>
        /// Only codes 1 and 2 exist, each with its own resource name.
        /// </summary>
        public static IReadOnlyList<LookupDto> GetBalanceDays() =>
            new List<LookupDto>
            {
                    new LookupDto{LookupCode=1, LookupName=WorkflowCommonRes.BalanceOneDay},
                    new LookupDto{LookupCode=2, LookupName=WorkflowCommonRes.BalanceTwoDays}
            };

        /// <summary>
        /// The only list here with fixed English names and a separate Arabic name in LookupNameAr;
        /// it doesn't read resources, so the text doesn't change with the UI culture.
        /// </summary>
        public static IReadOnlyList<LookupDto> GetCardLanguage() =>
            new List<LookupDto>
            {
                new LookupDto{LookupCode=1, LookupName= "Arabic", LookupNameAr="عربى"},
                new LookupDto{LookupCode=2, LookupName= "English", LookupNameAr="إنجليزى"},
                new LookupDto{LookupCode=3, LookupName= "Arabic And English", LookupNameAr="عربى وإنجليزى"}
            };

        public static IReadOnlyList<LookupDto> GetRecJobStatus() =>
            new List<LookupDto>
            {
                new LookupDto{LookupCode=1, LookupName=WorkflowCommonRes.MsgInternal},
                new LookupDto{LookupCode=2, LookupName=WorkflowCommonRes.MsgExternal},
            };

        public static IReadOnlyList<LookupDto> GetRequestType() =>
            new List<LookupDto>
            {
                new LookupDto{LookupCode=0, LookupName=WorkflowCommonRes.Requests},
                new LookupDto{LookupCode=1, LookupName=WorkflowCommonRes.RequestsCancel},
            };

        public static IReadOnlyList<LookupDto> GetInstallmentTypes() =>
            new List<LookupDto>
            {
                new LookupDto{LookupCode=1, LookupName=WorkflowCommonRes.MsgWithInstallment},
                new LookupDto{LookupCode=2, LookupName=WorkflowCommonRes.MsgWithOutInstallment}
            };

        public static IReadOnlyList<LookupDto> GetDisplayUserNameType() =>
          new List<LookupDto>
          {
                new LookupDto{LookupCode=1, LookupName=WorkflowCommonRes.FromEmployees},
                new LookupDto{LookupCode=2, LookupName=WorkflowCommonRes.FromUsers},
          };

        /// <summary>
        /// The codes are 1 and -1, not consecutive, so anything keyed on position rather than on
        /// LookupCode gets the wrong entry.
        /// </summary>
        public static IReadOnlyList<LookupDto> GetBandSystemEffect() =>
           new List<LookupDto>
           {
                new LookupDto {LookupCode=1, LookupName=WorkflowCommonRes.EntitlementsLabel},
                new LookupDto {LookupCode=-1, LookupName=WorkflowCommonRes.DeductionsLabel}
           };

        public static IReadOnlyList<LookupDto> GetFinancialPaymentTypeRelatedLookup() =>
          new List<LookupDto>
          {
                new LookupDto{LookupCode=1, LookupName=LoanRequestRes.FinancialPaymentForEmployees},
                new LookupDto{LookupCode=2, LookupName=LoanRequestRes.FinancialPaymentForHR}
          };

        public static IReadOnlyList<LookupDto> GetCostCenterRelated() =>
          new List<LookupDto>
          {
                new LookupDto{LookupCode=1, LookupName=LoanRequestRes.RelatedToEmployeeLabel},
                new LookupDto{LookupCode=2, LookupName=LoanRequestRes.RelatedToHRLabel},
                new LookupDto{LookupCode=3, LookupName=LoanRequestRes.RelatedToAllLabel}
          };

        /// <summary>
        /// Starts at code 2; there is no code 1 in this list.
        /// </summary>
        public static IReadOnlyList<LookupDto> GetRelatedRequest() =>
            new List<LookupDto>
            {
                new LookupDto {LookupCode=2, LookupName=WorkflowCommonRes.RequestWorkingHoursLabel},
                new LookupDto {LookupCode=3, LookupName=WorkflowCommonRes.RequestMonthlyEffectsLabel}
            };

        /// <summary>
        /// Three codes, 1 to 3, each a resource-named choice.
        /// </summary>
        public static IReadOnlyList<LookupDto> GetMaxRequestCountType() =>
            new List<LookupDto>
            {
                new LookupDto {LookupCode=1, LookupName=WorkflowCommonRes.MsgMonth},
                new LookupDto {LookupCode=2, LookupName=WorkflowCommonRes.MsgYear},
                new LookupDto {LookupCode=3, LookupName=WorkflowCommonRes.MsgDurationWork}

            };

        public static IReadOnlyList<LookupDto> GetScholarshipFor() =>
            new List<LookupDto>
            {
                new LookupDto {LookupCode=1, LookupName=WorkflowCommonRes.MsgPersonal},
                new LookupDto {LookupCode=2, LookupName=WorkflowCommonRes.MsgFamily}

            };

        /// <summary>
        /// Codes 1 to 3, listed in the order given.
        /// </summary>
        public static IReadOnlyList<LookupDto> GetOnboardingStatuses() =>
            new List<LookupDto>
            {
                new LookupDto {LookupCode=1, LookupName=WorkflowCommonRes.PendingLabel},
                new LookupDto {LookupCode=2, LookupName=WorkflowCommonRes.InProgressLabel},
                new LookupDto {LookupCode=3, LookupName=WorkflowCommonRes.CompletedLabel}
            };

        /// <summary>
        /// Returns 19 years in ascending order centred on the current year: if the current year in
        /// the configured calendar is Y, the list runs from Y - 9 up to Y + 9, with each code equal
        /// to the year and each name the year written in invariant digits.
        /// </summary>
        public static List<LookupDto> GetYears()
        {
            List<LookupDto> listYears = new List<LookupDto>();
            LookupDto yearDto;
            int yearInt;
            // The Hijri conversion runs on every call, even when the Gregorian branch is taken.
            // Its first four characters must be the year digits, or Convert.ToInt32 throws a
            // FormatException.
            var hijriYear = DateUtilities.ConvertDateToHijri(DateTime.UtcNow);
            if (ApplicationContext.AppConfiguration.IsHijri)
            {
                yearInt = Convert.ToInt32(hijriYear.Substring(0, 4));
                yearDto = new LookupDto
                {
                    LookupCode = yearInt,
                    LookupName = yearInt.ToString(System.Globalization.CultureInfo.InvariantCulture)
                };
                listYears.Add(yearDto);
            }
            else
            {
                // The Gregorian branch reads local time while the Hijri branch uses UTC, so the
                // two can give different years around a year boundary.
                yearInt = DateTime.Now.Year;
                yearDto = new LookupDto
                {
                    LookupCode = yearInt,
                    LookupName = yearInt.ToString(System.Globalization.CultureInfo.InvariantCulture)
                };
                listYears.Add(yearDto);
            }
            var firstYear = yearDto.LookupCode;
            // For i = 1 to 9, inserting the earlier year at index 0 and appending the later one
            // keeps the list sorted and adds nine years on each side of the current one.
            for (int i = 1; i < 10; i++)
            {
                LookupDto nextDto = new LookupDto { LookupCode = firstYear - i, LookupName = (firstYear - i).ToString(System.Globalization.CultureInfo.InvariantCulture) };
                listYears.Insert(0, nextDto);
                LookupDto finalDto = new LookupDto { LookupCode = firstYear + i, LookupName = (firstYear + i).ToString(System.Globalization.CultureInfo.InvariantCulture) };
                listYears.Add(finalDto);
            }

            return listYears;
        }

        /// <summary>
        /// The DateTime constructor uses the Gregorian calendar and throws
        /// ArgumentOutOfRangeException for a day that doesn't exist, such as month 2 with day 30.
        /// </summary>
        public static string GetDayOfWeekName(int year, int month, int day, bool isShortName)
        {
            DateTime date = new DateTime(year, month, day);

            return GetDayOfWeekName(date, isShortName);
        }

        public static string GetDayOfWeekName(DateTime date, bool isShortName)
        {
            // DateTime.DayOfWeek always returns one of the seven named values, so the empty-string
            // default is not reached from the overload above.
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    return isShortName ? WorkflowCommonRes.DayOfWeekShortNameSunday : WorkflowCommonRes.DayOfWeekNameSunday;
                case DayOfWeek.Monday:
                    return isShortName ? WorkflowCommonRes.DayOfWeekShortNameMonday : WorkflowCommonRes.DayOfWeekNameMonday;
                case DayOfWeek.Tuesday:
                    return isShortName ? WorkflowCommonRes.DayOfWeekShortNameTuesday : WorkflowCommonRes.DayOfWeekNameTuesday;
                case DayOfWeek.Wednesday:
                    return isShortName ? WorkflowCommonRes.DayOfWeekShortNameWednesday : WorkflowCommonRes.DayOfWeekNameWednesday;
                case DayOfWeek.Thursday:
                    return isShortName ? WorkflowCommonRes.DayOfWeekShortNameThursday : WorkflowCommonRes.DayOfWeekNameThursday;
                case DayOfWeek.Friday:
                    return isShortName ? WorkflowCommonRes.DayOfWeekShortNameFriday : WorkflowCommonRes.DayOfWeekNameFriday;
                case DayOfWeek.Saturday:
                    return isShortName ? WorkflowCommonRes.DayOfWeekShortNameSaturday : WorkflowCommonRes.DayOfWeekNameSaturday;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds codes 1 to n with matching names, so 3 gives 1, 2 and 3; zero or a negative count
        /// gives an empty list, not null.
        /// </summary>
        public static List<LookupDto> GetCalculationNumber(int closingTransactionNumber)
        {
            var listPageSizeLookup = new List<LookupDto>();
            if (closingTransactionNumber > 0)
            {
                for (int i = 1; i <= closingTransactionNumber; i++)
                {
                    LookupDto obj = new LookupDto { LookupCode = i, LookupName = i.ToString() };
                    listPageSizeLookup.Add(obj);
                }
            }
            return listPageSizeLookup;
        }

        /// <summary>
        /// Built once at type initialisation and only read afterwards. Keys run from 2 to 69 with
        /// no gaps, so id 1, 70 or any other missing id falls through to the default icon.
        /// </summary>
        private static readonly IReadOnlyDictionary<int, string> _requestTypeIcons =
              new Dictionary<int, string>
              {
                { 2, "fa-solid fa-user-clock" },
                { 3, "fa-solid fa-clock" },
                { 4, "fa-solid fa-plane" },
                { 5, "fa-solid fa-user-plus" },
                { 6, "fa-solid fa-fingerprint" },
                { 7, "fa-solid fa-user-minus" },
                { 8, "fa-solid fa-users" },
                { 9, "fa-solid fa-hand-holding-dollar" },
                { 10, "fa-solid fa-arrow-up" },
                { 11, "fa-solid fa-umbrella-beach" },
                { 12, "fa-solid fa-screwdriver-wrench" },
                { 13, "fa-solid fa-gavel" },
                { 14, "fa-solid fa-users-gear" },
                { 15, "fa-solid fa-award" },
                { 16, "fa-solid fa-car" },
                { 17, "fa-solid fa-file-signature" },
                { 18, "fa-solid fa-calendar-day" },
                { 19, "fa-solid fa-file" },
                { 20, "fa-solid fa-check-double" },
                { 21, "fa-solid fa-calendar-check" },
                { 22, "fa-solid fa-circle-check" },
                { 23, "fa-solid fa-cart-shopping" },
                { 24, "fa-solid fa-file-invoice" },
                { 25, "fa-solid fa-right-left" },
                { 26, "fa-solid fa-briefcase" },
                { 27, "fa-solid fa-money-bill-wave" },
                { 28, "fa-solid fa-warehouse" },
                { 29, "fa-solid fa-id-card" },
                { 30, "fa-solid fa-money-check-dollar" },
                { 31, "fa-solid fa-building-user" },
                { 32, "fa-solid fa-book" },
                { 33, "fa-solid fa-newspaper" },
                { 34, "fa-solid fa-flask" },
                { 35, "fa-solid fa-people-group" },
                { 36, "fa-solid fa-graduation-cap" },
                { 37, "fa-solid fa-trophy" },
                { 38, "fa-solid fa-handshake" },
                { 39, "fa-solid fa-puzzle-piece" },
                { 40, "fa-solid fa-user-graduate" },
                { 41, "fa-solid fa-city" },
                { 42, "fa-solid fa-user-pen" },
                { 43, "fa-solid fa-plus" },
                { 44, "fa-solid fa-pen-to-square" },
                { 45, "fa-solid fa-heart-pulse" },
                { 46, "fa-solid fa-school" },
                { 47, "fa-solid fa-ban" },
                { 48, "fa-solid fa-address-card" },
                { 49, "fa-solid fa-arrow-rotate-left" },
                { 50, "fa-solid fa-file-lines" },
                { 51, "fa-solid fa-stethoscope" },
                { 52, "fa-solid fa-receipt" },
                { 53, "fa-solid fa-user-check" },
                { 54, "fa-solid fa-people-arrows" },
                { 55, "fa-solid fa-calendar-days" },
                { 56, "fa-solid fa-cart-plus" },
                { 57, "fa-solid fa-bullseye" },
                { 58, "fa-solid fa-file-contract" },
                { 59, "fa-solid fa-pen-nib" },
                { 60, "fa-solid fa-rotate" },
                { 61, "fa-solid fa-house-user" },
                { 62, "fa-solid fa-arrow-right-arrow-left" },
                { 63, "fa-solid fa-globe" },
                { 64, "fa-solid fa-user-shield" },
                { 65, "fa-solid fa-hand-holding-heart" },
                { 66, "fa-solid fa-chart-line" },
                { 67, "fa-solid fa-map-marker-alt" },
                { 68, "fa-solid fa-money-bill" },
                { 69, "fa-solid fa-user-tag" }
              };

        /// <summary>
        /// GetValueOrDefault returns the stored class string when the id is a key and _defaultIcon
        /// otherwise, so this method never returns null for a missing id.
        /// </summary>
        public static string GetRequestTypeIcon(int requestTypeId) =>
            _requestTypeIcons.GetValueOrDefault(requestTypeId, _defaultIcon);
    }
}
