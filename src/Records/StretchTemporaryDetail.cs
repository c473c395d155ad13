/*
 * Key-only entity whose table keeps the Ics prefix under a configured prefix.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Zalvotia.Ics.Stretch.Records;

public class StretchTemporaryDetail : Entity<Guid>
{
}
