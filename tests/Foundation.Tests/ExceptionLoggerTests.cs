/*
 * Checks that ExceptionLogger writes through log4net. An in-memory appender is set up before the
 * logger is created, two errors are logged, and the captured events are then searched.
 */
using System;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using Logger;
using Xunit;

namespace Foundation.Tests
{
    public class ExceptionLoggerTests
    {
        [Fact]
        public void LogErrorWritesClassMethodAndExceptionThroughLog4net()
        {
            var appender = new MemoryAppender();
            BasicConfigurator.Configure(appender);
            var logger = new ExceptionLogger("FoundationTests");

            logger.LogError("Cls", "Method", new InvalidOperationException("boom"));
            logger.LogError("Cls", "Other", "went wrong");

            var events = appender.GetEvents();
            // The exception overload renders only class and method joined by a dot and carries the
            // exception separately. The string overload appends its text after a colon.
            Assert.Contains(events, e => e.RenderedMessage == "Cls.Method" && e.ExceptionObject.Message == "boom");
            Assert.Contains(events, e => e.RenderedMessage == "Cls.Other: went wrong" && e.LoggerName == "FoundationTests");
        }
    }
}
