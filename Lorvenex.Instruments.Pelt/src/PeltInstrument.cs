/*
 * Exposes PELT instrument operations as typed methods, each of which looks up a registered command
 * by its type through GetCommand and runs it. Methods that need several values pack them into one
 * Tuple, because each Run call takes a single argument. The constructor first registers the
 * date/time command set with the base class. It then registers every XML command in the private
 * AddCommands, and the public methods rely on those registrations. SetStandard sends the standard
 * and then builds the returned StandardInfo locally from its inputs and the instrument entry,
 * without reading anything back from the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.InstrumentCommands;

namespace Lorvenex.Instruments.Pelt
{
    public class PeltInstrument : Instrument, IDateTimeInstrument
    {
        public PeltInstrument(InstrumentManager manager, InstrumentEntry entry) : base(manager, entry)
        {
            // The date/time command set is created first so that it can be both stored in the
            // property and handed to the base class for registration.
            DateTime = new InstrumentDateTimeCommands(this);
            base.AddCommands(DateTime);
            // Without this call, each GetCommand<T> lookup in the methods below would find no
            // command.
            AddCommands();
        }

        /// <summary>
        /// The protected setter lets derived instruments replace the date/time command set after
        /// construction.
        /// </summary>
        public InstrumentDateTimeCommands DateTime { get; protected set; }

        public virtual OrganizerInfo[] GetAggregatedOrganizerInfos()
        {
            return this.GetCommand<GetAggregatedOrganizerInfosCommand>().Run();
        }

        public virtual OrganizerInfo[] GetOrganizerInfos()
        {
            return this.GetCommand<GetOrganizerInfosCommand>().Run();
        }

        public virtual void SetOrganizer(Organizer organizer, List<string> parameter1List, List<Guid> standardList)
        {
            // The three values travel as one Tuple in this order, and the command unpacks them
            // from it.
            this.GetCommand<SetOrganizerCommand>().Run(new Tuple<Organizer, List<string>, List<Guid>>(organizer, parameter1List, standardList));
        }

        public virtual void DeleteOrganizer(string name)
        {
            this.GetCommand<DeleteOrganizerCommand>().Run(name);
        }

        public virtual void DeleteOrganizer(Guid id)
        {
            // This overload shares its command with the name overload and passes a Guid key
            // instead of a string.
            this.GetCommand<DeleteOrganizerCommand>().Run(id);
        }

        public virtual MeasureSeriesInfo[] GetMeasureSeriesInfos()
        {
            return this.GetCommand<GetMeasureSeriesInfosCommand>().Run();
        }

        public virtual MeasureSeries GetMeasureSeries(MeasureSeriesInfo info)
        {
            return this.GetCommand<GetMeasureSeriesCommand>().Run(info);
        }

        public virtual void DeleteMeasureSeries(string name, DateTimeOffset timestamp, int id)
        {
            // The name, timestamp and id go together as one Tuple, so a series is picked out by
            // all three at once.
            this.GetCommand<DeleteMeasureSeriesCommand>().Run(new Tuple<string, DateTimeOffset, int>(name, timestamp, id));
        }

        public virtual void DeleteMeasureSeries(MeasureSeriesInfo info)
        {
            // The tuple has the same shape as the three-argument overload, so both overloads reach
            // the command with the same data.
            this.GetCommand<DeleteMeasureSeriesCommand>().Run(new Tuple<string, DateTimeOffset, int>(info.Name, info.Timestamp, info.Id));
        }

        public virtual void DeleteMeasureSeries(IList<MeasureSeriesInfo> infos)
        {
            // Uses a separate list command that receives every key in a single Run call; an empty
            // infos list passes through as an empty list.
            this.GetCommand<DeleteMeasureSeriesListCommand>().Run(
                infos.Select(i => new Tuple<string, DateTimeOffset, int>(i.Name, i.Timestamp, i.Id)).ToList());
        }

        public virtual StandardInfo SetStandard(Standard standard, MeasureValue spec, int? trafoCatNo)
        {
            // The command runs before the info is built, so if it throws, no StandardInfo is
            // returned.
            this.GetCommand<SetStandardCommand>().Run(new Tuple<Standard, MeasureValue, int?>(standard, spec, trafoCatNo));
            StandardInfo info = new StandardInfo(standard.Name);
            info.Timestamp = standard.Timestamp.ToLocalTime();
            info.IlluminantObserver = string.Empty;
            info.SerialNumber = InstrumentEntry.InstrumentInfo.SerialNumber;
            // If spec is null, the values serial number falls back to the instrument's own serial
            // number set just above.
            info.ValuesSerialNumber = spec?.SerialNumber ?? info.SerialNumber;
            // If spec is null or carries no timestamp, the current time is used instead.
            info.ValuesTimestamp = spec?.TimestampWithOffset ?? DateTimeOffset.Now;
            info.ChangeGuid = standard.ChangeGuid;
            info.Guid = standard.Guid;
            return info;
        }

        public virtual IEnumerable<Standard> GetStandards()
        {
            // Returns only the Standards collection nested inside the command's result and
            // discards the rest of that result.
            return this.GetCommand<GetStandardsCommand>().Run().StandardData.Standards;
        }

        public virtual StandardInfo[] GetStandardInfos()
        {
            return this.GetCommand<GetStandardInfosCommand>().Run();
        }

        public virtual void DeleteStandard(string name)
        {
            this.GetCommand<DeleteStandardCommand>().Run(name);
        }

        public virtual void DeleteStandard(int instId)
        {
            // Deletes by an integer instrument id instead of by name, through the same command.
            this.GetCommand<DeleteStandardCommand>().Run(instId);
        }

        public virtual Standard GetStandard(StandardInfo standardInfo)
        {
            return this.GetCommand<GetStandardCommand>().Run(standardInfo);
        }

        public virtual void UpdateFirmware(byte[] firmware)
        {
            this.GetCommand<UpdateFirmwareCommand>().Run(firmware);
        }

        public void Reset()
        {
            this.GetCommand<ResetCommand>().Run();
        }

        private void AddCommands()
        {
            // Each command is built with this instrument, so commands added here run against this
            // instance.
            SupportedXmlCommands.Add(new GetAggregatedOrganizerInfosCommand(this));
            SupportedXmlCommands.Add(new GetOrganizerInfosCommand(this));
            SupportedXmlCommands.Add(new SetOrganizerCommand(this));
            SupportedXmlCommands.Add(new DeleteOrganizerCommand(this));
            SupportedXmlCommands.Add(new GetMeasureSeriesInfosCommand(this));
            SupportedXmlCommands.Add(new GetMeasureSeriesCommand(this));
            SupportedXmlCommands.Add(new DeleteMeasureSeriesCommand(this));
            SupportedXmlCommands.Add(new DeleteMeasureSeriesListCommand(this));
            SupportedXmlCommands.Add(new ResetCommand(this));
            SupportedXmlCommands.Add(new UpdateFirmwareCommand(this));
            SupportedXmlCommands.Add(new SetStandardCommand(this));
            SupportedXmlCommands.Add(new GetStandardsCommand(this));
            SupportedXmlCommands.Add(new GetStandardCommand(this));
            SupportedXmlCommands.Add(new GetStandardInfosCommand(this));
            SupportedXmlCommands.Add(new DeleteStandardCommand(this));
        }
    }
}
