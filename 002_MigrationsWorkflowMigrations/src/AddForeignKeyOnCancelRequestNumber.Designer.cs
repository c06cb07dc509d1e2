#pragma warning disable 436
namespace Migrations.Workflow.Migrations
{
    using System;
    using DAL.Workflow.ApplicationContext;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;

    [DbContext(typeof(WorkflowContext))]
    [Migration("20210209120922_AddForeignKeyOnCancelRequestNumber")]
    public partial class AddForeignKeyOnCancelRequestNumber : Migration
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.11");

            modelBuilder.Entity("DAL.Workflow.Models.Cache.Actor", b =>
            {
                b.Property<int>("ActorId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasColumnName("actor_id");

                b.Property<string>("ExternalSourceId")
                    .HasColumnType("nvarchar(50)")
                    .HasMaxLength(50);

                b.Property<bool>("IsDeleted")
                    .HasColumnType("bit")
                    .HasColumnName("is_deleted");

                b.HasKey("ActorId");

                b.ToTable("actors", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.Cache.ActorMapping", b =>
            {
                b.Property<int>("ActorMappingId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasColumnName("actor_mapping_id");

                b.Property<string>("ActorCode")
                    .HasColumnType("nvarchar(64)")
                    .HasColumnName("actor_code")
                    .HasMaxLength(64);

                b.Property<string>("ActorType")
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("actor_type")
                    .HasMaxLength(50);

                b.Property<int>("ActorVersion")
                    .HasColumnType("int")
                    .HasColumnName("actor_version");

                b.Property<int>("AsOfActorId")
                    .HasColumnType("int")
                    .HasColumnName("as_of_actor_id");

                b.Property<int>("CachedActorId")
                    .HasColumnType("int")
                    .HasColumnName("cached_actor_id");

                b.HasKey("ActorMappingId");

                b.HasIndex("AsOfActorId");

                b.HasIndex("CachedActorId");

                b.ToTable("actor_mappings", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.Cache.City", b =>
            {
                b.Property<string>("Code")
                    .HasColumnType("nvarchar(10)")
                    .HasColumnName("code")
                    .HasMaxLength(10);

                b.Property<int>("ActorId")
                    .HasColumnType("int")
                    .HasColumnName("ActorId");

                b.Property<string>("Name")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("name");

                b.Property<int?>("ParentActorId")
                    .HasColumnType("int")
                    .HasColumnName("parent_actor_id");

                b.Property<string>("Type")
                    .IsRequired()
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("type");

                b.HasKey("Code");

                b.ToTable("cities", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.Cache.ElementDictionary", b =>
            {
                b.Property<Guid>("DictionaryId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("dictionary_id");

                b.Property<string>("AttributePath")
                    .IsRequired()
                    .HasColumnType("nvarchar(700)");

                b.Property<Guid?>("ElementId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("element_id");

                b.HasKey("DictionaryId");

                b.ToTable("element_dictionaries", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.RequestCard", b =>
            {
                b.Property<Guid>("RequestId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("request_id");

                b.Property<int?>("ActualityPeriodTypeId")
                    .HasColumnType("int")
                    .HasColumnName("actuality_period_type_id");

                b.Property<string>("ActualityPeriodTypeName")
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("actuality_period_type_name")
                    .HasMaxLength(50);

                b.Property<int>("AllianceStatus")
                    .HasColumnType("int")
                    .HasColumnName("alliance_status");

                b.Property<bool?>("BelongToCurrentClient")
                    .HasColumnType("bit")
                    .HasColumnName("belong_to_current_client");

                b.Property<int?>("CancelRequestStatus")
                    .HasColumnType("int")
                    .HasColumnName("cancel_request_status");

                b.Property<DateTimeOffset?>("CancelledAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("cancelled_at");

                b.Property<int>("ChildRequestCount")
                    .HasColumnType("int")
                    .HasColumnName("child_request_count");

                b.Property<DateTimeOffset?>("ClosedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("closed_at");

                b.Property<DateTimeOffset>("CreatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("created_at")
                    .HasDefaultValueSql("getutcdate()");

                b.Property<DateTimeOffset?>("DocumentDate")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("document_date");

                b.Property<int?>("EntryMode")
                    .HasColumnType("int")
                    .HasColumnName("EntryMode");

                b.Property<int?>("EntryType")
                    .HasColumnType("int")
                    .HasColumnName("EntryType");

                b.Property<bool>("EventOwner")
                    .HasColumnType("bit")
                    .HasColumnName("event_owner");

                b.Property<string>("ExecutionCode")
                    .HasColumnType("nvarchar(13)")
                    .HasColumnName("execution_code")
                    .HasMaxLength(13);

                b.Property<string>("ExecutionGroup_Code")
                    .HasColumnType("nvarchar(10)")
                    .HasColumnName("ExecutionGroup_Code")
                    .HasMaxLength(10);

                b.Property<string>("ExecutionGroup_Name")
                    .HasColumnType("nvarchar(250)")
                    .HasColumnName("ExecutionGroup_Name")
                    .HasMaxLength(250);

                b.Property<string>("ExecutionGroupCode")
                    .HasColumnType("nvarchar(248)")
                    .HasColumnName("execution_group_code")
                    .HasMaxLength(248);

                b.Property<string>("ExecutionGroupName")
                    .HasColumnType("nvarchar(51)")
                    .HasColumnName("execution_group_name")
                    .HasMaxLength(51);

                b.Property<Guid?>("ExecutorDepartment_DepartmentId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("ExecutorDepartment_DepartmentId");

                b.Property<string>("ExecutorDepartmentUniqueNumber")
                    .HasColumnType("nvarchar(250)")
                    .HasColumnName("executor_department_code")
                    .HasMaxLength(250);

                b.Property<string>("FreePositions")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("free_positions");

                b.Property<bool?>("HaveCancelRequestsInProcess")
                    .HasColumnType("bit")
                    .HasColumnName("have_cancel_requests_in_process");

                b.Property<bool?>("HaveRejectedRequestsInRouteCurrentOwnerDepth")
                    .HasColumnType("bit")
                    .HasColumnName("have_rejected_requests_in_route_current_owner_depth");

                b.Property<int?>("IllustrationTypeId")
                    .HasColumnType("int")
                    .HasColumnName("illustration_type_id");

                b.Property<string>("IllustrationTypeName")
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("illustration_type_name")
                    .HasMaxLength(50);

                b.Property<bool>("IsPublic")
                    .HasColumnType("bit")
                    .HasColumnName("is_public");

                b.Property<bool>("IsSensitiveToTimeCounting")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasColumnName("is_sensitive_time_counting")
                    .HasDefaultValue(true);

                b.Property<bool>("IsVerifiedByCurator")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bit")
                    .HasColumnName("is_verified_by_curator")
                    .HasDefaultValue(false);

                b.Property<Guid?>("LinkedRequest")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("linked_request");

                b.Property<Guid?>("LinkedRequestOriginalData")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("linked_request_original_data");

                b.Property<string>("LinkedRequestStatus")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("linked_request_status");

                b.Property<int?>("LinkedRequestStatusId")
                    .HasColumnType("int")
                    .HasColumnName("linked_request_status_id");

                b.Property<string>("LinkedRequestStatusName")
                    .HasColumnType("nvarchar(250)")
                    .HasColumnName("linked_request_status_name")
                    .HasMaxLength(250);

                b.Property<bool>("LinkedRequestTimerFreeze")
                    .HasColumnType("bit")
                    .HasColumnName("linked_request_timer_freeze");

                b.Property<string>("LinkTypeCode")
                    .HasColumnType("nvarchar(3)")
                    .HasColumnName("link_type_code")
                    .HasMaxLength(3);

                b.Property<string>("LinkTypeName")
                    .HasColumnType("nvarchar(250)")
                    .HasColumnName("link_type_name")
                    .HasMaxLength(250);

                b.Property<string>("Name")
                    .IsRequired()
                    .HasColumnType("nvarchar(500)")
                    .HasColumnName("name")
                    .HasMaxLength(500);

                b.Property<int?>("ObserverCanSeeProcessingLogType")
                    .HasColumnType("int")
                    .HasColumnName("observer_can_see_processing_log_type");

                b.Property<string>("OuterCode")
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("external_code")
                    .HasMaxLength(50);

                b.Property<string>("OuterNumber")
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("outer_number")
                    .HasMaxLength(50);

                b.Property<Guid?>("ParentRequestId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("parent_request_id");

                b.Property<string>("PerformerPositionUniqueNumber")
                    .HasColumnType("nvarchar(250)")
                    .HasColumnName("performer_position_code")
                    .HasMaxLength(250);

                b.Property<int?>("Priority")
                    .HasColumnType("int")
                    .HasColumnName("priority");

                b.Property<string>("PriorityCode")
                    .HasColumnType("nvarchar(3)")
                    .HasColumnName("priority_code")
                    .HasMaxLength(3);

                b.Property<string>("PriorityName")
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("priority_name")
                    .HasMaxLength(50);

                b.Property<string>("ProcessingDeadline")
                    .HasColumnType("nvarchar(8)");

                b.Property<string>("RequiredExecutionResult")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("required_execution_result");

                b.Property<string>("ResolutionAuthor")
                    .HasColumnType("nvarchar(250)")
                    .HasColumnName("resolution_author")
                    .HasMaxLength(250);

                b.Property<string>("ResolutionDeadline")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("resolution_deadline");

                b.Property<int?>("ResolutionStatus")
                    .HasColumnType("int")
                    .HasColumnName("resolution_status");

                b.Property<string>("RoadmapListDeadline")
                    .HasColumnType("nvarchar(8)");

                b.Property<bool?>("RoadmapListIndependentValue")
                    .HasColumnType("bit")
                    .HasColumnName("roadmap_list_independent_value");

                b.Property<int?>("RoadmapListStatus")
                    .HasColumnType("int")
                    .HasColumnName("roadmap_list_status");

                b.Property<int?>("RoadmapListStatusId")
                    .HasColumnType("int")
                    .HasColumnName("roadmap_list_status_id");

                b.Property<string>("RoadmapListStatusName")
                    .HasColumnType("nvarchar(250)")
                    .HasColumnName("roadmap_list_status_name")
                    .HasMaxLength(250);

                b.Property<bool>("RoadmapListTimerFreeze")
                    .HasColumnType("bit")
                    .HasColumnName("roadmap_list_timer_freeze");

                b.Property<int>("Status")
                    .HasColumnType("int")
                    .HasColumnName("status");

                b.Property<int?>("StatusId")
                    .HasColumnType("int")
                    .HasColumnName("status_id");

                b.Property<string>("StatusName")
                    .HasColumnType("nvarchar(64)")
                    .HasColumnName("status_name")
                    .HasMaxLength(64);

                b.Property<string>("Summary")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("summary");

                b.Property<string>("Templates")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("templates");

                b.Property<Guid?>("TextOnlyResolutionId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("text_only_resolution_id");

                b.Property<string>("TextOnlyResolutionText")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("text_only_resolution_text");

                b.Property<string>("TimeZoneLocation")
                    .HasColumnType("nvarchar(64)")
                    .HasColumnName("timezone_location")
                    .HasMaxLength(64);

                b.Property<string>("TimeZoneOffset")
                    .HasColumnType("nvarchar(16)")
                    .HasColumnName("timezone_offset")
                    .HasMaxLength(16);

                b.Property<int?>("Type")
                    .HasColumnType("int")
                    .HasColumnName("type");

                b.Property<string>("TypeCode")
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("type_code")
                    .HasMaxLength(50);

                b.Property<string>("TypeName")
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("type_name")
                    .HasMaxLength(50);

                b.HasKey("RequestId");

                b.HasIndex("CreatedAt");

                b.HasIndex("ExecutorDepartmentUniqueNumber");

                b.HasIndex("IsPublic")
                    .HasName("ix_is_public");

                b.HasIndex("ParentRequestId");

                b.HasIndex("PerformerPositionUniqueNumber");

                b.HasIndex("Priority");

                b.HasIndex("ResolutionStatus");

                b.HasIndex("Status");

                b.HasIndex("StatusId");

                b.ToTable("request_card", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.RequestCard+ExecutorDepartment", b =>
            {
                b.Property<Guid>("DepartmentId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("ExecutorDepartment_DepartmentId");

                b.Property<string>("DepartmentName")
                    .IsRequired()
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("ExecutorDepartment_DepartmentName");

                b.Property<string>("DepartmentUniqueNumber")
                    .IsRequired()
                    .HasColumnType("nvarchar(250)")
                    .HasColumnName("ExecutorDepartment_DepartmentUniqueNumber")
                    .HasMaxLength(250);

                b.HasKey("DepartmentId");

                b.ToTable("request_card", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.RequestCardsView", b =>
            {
                b.Property<string>("Name")
                    .HasColumnType("nvarchar(500)")
                    .HasColumnName("Name")
                    .HasMaxLength(500);

                b.Property<int>("Status")
                    .HasColumnType("int")
                    .HasColumnName("Status");

                b.Property<int?>("StatusId")
                    .HasColumnType("int")
                    .HasColumnName("StatusId");

                b.Property<int?>("Type")
                    .HasColumnType("int")
                    .HasColumnName("Type");

                b.ToTable((string)null);
            });

            modelBuilder.Entity("DAL.Workflow.Models.RoadMaps.RoadmapStatus", b =>
            {
                b.Property<Guid>("RoadmapRouteBlockId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("roadmap_route_block_id");

                b.Property<DateTimeOffset>("CardCreatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("card_created_at");

                b.Property<bool?>("CardEventOwner")
                    .HasColumnType("bit")
                    .HasColumnName("card_event_owner");

                b.Property<bool?>("CardIsControlTakenOff")
                    .HasColumnType("bit")
                    .HasColumnName("card_is_control_taken_off");

                b.Property<int?>("ProcessingState")
                    .HasColumnType("int")
                    .HasColumnName("processing_state");

                b.Property<Guid>("RequestCardId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("request_card_id");

                b.Property<string>("RequestCardName")
                    .IsRequired()
                    .HasColumnType("nvarchar(500)")
                    .HasColumnName("request_card_name")
                    .HasMaxLength(500);

                b.Property<int>("RequestCardStatus")
                    .HasColumnType("int")
                    .HasColumnName("request_card_status");

                b.Property<int?>("RequestCardStatusId")
                    .HasColumnType("int")
                    .HasColumnName("request_card_status_id");

                b.Property<string>("RequestCardSummary")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("request_card_summary");

                b.Property<int>("RequestCardType")
                    .HasColumnType("int")
                    .HasColumnName("request_card_type");

                b.Property<Guid>("RoadmapId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("roadmap_id");

                b.Property<bool>("RoadmapIndependentProcessingDeadline")
                    .HasColumnType("bit")
                    .HasColumnName("roadmap_independent_processing_deadline");

                b.Property<string>("RoadmapProcessingDeadline")
                    .HasColumnType("nvarchar(8)")
                    .HasColumnName("roadmap_processing_deadline");

                b.Property<int>("RoadmapStatus")
                    .HasColumnType("int")
                    .HasColumnName("roadmap_status");

                b.Property<int?>("RoadmapStatusId")
                    .HasColumnType("int")
                    .HasColumnName("roadmap_status_id");

                b.HasKey("RoadmapRouteBlockId");

                b.HasIndex("RequestCardId");

                b.HasIndex("RoadmapId");

                b.HasIndex("RoadmapRouteBlockId")
                    .IsUnique();

                b.ToTable("roadmap_statuses", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.RoadMaps.RoadmapStatus+RoadmapRouteBlock", b =>
            {
                b.Property<Guid>("RouteBlockId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("roadmap_route_block_id");

                b.Property<string>("CreatedBy")
                    .HasColumnType("nvarchar(120)")
                    .HasColumnName("roadmap_route_block_created_by")
                    .HasMaxLength(120);

                b.Property<DateTimeOffset?>("StartedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("roadmap_route_block_started_at");

                b.HasKey("RouteBlockId");

                b.ToTable("roadmap_statuses", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.Role", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("id");

                b.Property<Guid>("AssociatedRequestId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("associated_request_id");

                b.Property<Guid>("AssociatedRoadmapBlockId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("associated_roadmap_block_id");

                b.Property<string>("CreatedBy")
                    .HasColumnType("nvarchar(120)")
                    .HasColumnName("created_by")
                    .HasMaxLength(120);

                b.Property<DateTimeOffset?>("EndedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("ended_at");

                b.Property<Guid>("ExternalSourceId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("external_source_id");

                b.Property<string>("ExternalSourceType")
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("external_source_type")
                    .HasMaxLength(50);

                b.Property<DateTimeOffset>("StartedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("started_at");

                b.Property<string>("Title")
                    .HasColumnType("nvarchar(120)")
                    .HasColumnName("title")
                    .HasMaxLength(120);

                b.HasKey("Id");

                b.ToTable("roles", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.Roles.RoleActor", b =>
            {
                b.Property<Guid>("Id")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("id");

                b.Property<string>("CreatedBy")
                    .HasColumnType("nvarchar(120)")
                    .HasColumnName("created_by")
                    .HasMaxLength(120);

                b.Property<Guid>("ExternalSourceId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("external_source_id");

                b.Property<string>("ExternalSourceType")
                    .HasColumnType("nvarchar(50)")
                    .HasColumnName("external_source_type")
                    .HasMaxLength(50);

                b.Property<Guid>("RoleId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("role_id");

                b.Property<DateTimeOffset>("StartedAt")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("started_at")
                    .HasDefaultValueSql("getdate()");

                b.HasKey("Id");

                b.HasIndex("RoleId");

                b.ToTable("roles_actors", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.RouteBlock.RouteBlockAttachment", b =>
            {
                b.Property<Guid>("Id")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("id");

                b.Property<Guid>("AttachmentId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("attatchment_id");

                b.Property<Guid>("RouteBlockId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("route_block_id");

                b.Property<Guid>("SubjectId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("subject_id");

                b.Property<string>("SubjectType")
                    .IsRequired()
                    .HasColumnType("nvarchar(64)")
                    .HasColumnName("subject_type")
                    .HasMaxLength(64);

                b.HasKey("Id");

                b.HasIndex("AttachmentId");

                b.HasIndex("RouteBlockId");

                b.ToTable("route_blocks_attachments", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.RouteBlock.RouteBlockAttachmentFile", b =>
            {
                b.Property<Guid>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("id");

                b.Property<Guid>("ExternalId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("external_id");

                b.Property<string>("ExternalSource")
                    .HasColumnType("nvarchar(128)")
                    .HasColumnName("external_source")
                    .HasMaxLength(128);

                b.Property<bool?>("IsDeleted")
                    .HasColumnType("bit")
                    .HasColumnName("IsDeleted");

                b.Property<string>("Name")
                    .HasColumnType("nvarchar(255)")
                    .HasColumnName("name")
                    .HasMaxLength(255);

                b.Property<int?>("Size")
                    .HasColumnType("int")
                    .HasColumnName("size");

                b.HasKey("Id");

                b.ToTable("route_blocks_attachments_files", "cache");
            });

            modelBuilder.Entity("DAL.Workflow.Models.SimpleModel", b =>
            {
                b.Property<int>("Id")
                    .HasColumnType("int");

                b.Property<string>("Login")
                    .IsRequired()
                    .HasColumnType("nvarchar(50)");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasColumnType("nvarchar(50)");

                b.Property<string>("Password")
                    .IsRequired()
                    .HasColumnType("nvarchar(50)");

                b.ToTable("SimpleModel");
            });

            modelBuilder.Entity("WorkflowCore.Models.CancelRequest", b =>
            {
                b.Property<Guid>("CancelRequestId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("cancel_request_id");

                b.Property<string>("Comment")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("comment");

                b.Property<DateTimeOffset>("CreatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("created_at");

                b.Property<byte[]>("RowVersion")
                    .IsConcurrencyToken()
                    .ValueGeneratedOnAddOrUpdate()
                    .HasColumnType("rowversion")
                    .HasColumnName("row_version");

                b.Property<string>("Status")
                    .IsRequired()
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("status");

                b.HasKey("CancelRequestId");

                b.ToTable("cancel_requests");
            });

            modelBuilder.Entity("WorkflowCore.Models.Request", b =>
            {
                b.Property<Guid>("RequestId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("request_id");

                b.Property<byte[]>("Body")
                    .HasColumnType("varbinary(max)")
                    .HasColumnName("body");

                b.Property<Guid?>("CancelRequestNumber")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("cancel_request_number");

                b.Property<string>("CategoryId")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("category_id");

                b.Property<DateTimeOffset>("CreatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("created_at");

                b.Property<Guid?>("EntryModeId")
                    .HasColumnType("uniqueidentifier");

                b.Property<bool>("IsPublic")
                    .HasColumnType("bit")
                    .HasColumnName("is_public");

                b.Property<bool>("IsVerifiedByCurator")
                    .HasColumnType("bit")
                    .HasColumnName("is_verified_by_curator");

                b.Property<Guid?>("LinkedRequest")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("linked_request");

                b.Property<Guid?>("LinkedRequestOriginalData")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("linked_request_original_data");

                b.Property<Guid?>("LinkTypeId")
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("name");

                b.Property<string>("OuterNumber")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("outer_number");

                b.Property<Guid?>("ParentRequestId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("parent_request_id");

                b.Property<Guid?>("PerformerUserId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("performer_user_id");

                b.Property<Guid?>("PriorityId")
                    .HasColumnType("uniqueidentifier");

                b.Property<byte[]>("RowVersion")
                    .IsConcurrencyToken()
                    .ValueGeneratedOnAddOrUpdate()
                    .HasColumnType("rowversion")
                    .HasColumnName("row_version");

                b.Property<Guid>("StatusId")
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("Summary")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("summary");

                b.Property<string>("Templates")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("templates");

                b.Property<Guid?>("TextOnlyResolutionId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("text_only_resolution_id");

                b.Property<string>("TextOnlyResolutionText")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("text_only_resolution_text");

                b.Property<Guid?>("TypeId")
                    .HasColumnType("uniqueidentifier");

                b.HasKey("RequestId");

                b.HasIndex("CancelRequestNumber");

                b.HasIndex("CreatedAt");

                b.HasIndex("EntryModeId");

                b.HasIndex("IsPublic")
                    .HasName("ix_is_public");

                b.HasIndex("LinkTypeId");

                b.HasIndex("ParentRequestId");

                b.HasIndex("PerformerUserId");

                b.HasIndex("PriorityId");

                b.HasIndex("StatusId");

                b.HasIndex("TypeId");

                b.ToTable("requests");
            });

            modelBuilder.Entity("WorkflowCore.Models.Route", b =>
            {
                b.Property<Guid>("RouteId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("route_id");

                b.Property<DateTimeOffset>("CreatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("created_at");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasColumnType("nvarchar(256)")
                    .HasColumnName("name")
                    .HasMaxLength(256);

                b.Property<byte[]>("RowVersion")
                    .IsConcurrencyToken()
                    .ValueGeneratedOnAddOrUpdate()
                    .HasColumnType("rowversion")
                    .HasColumnName("row_version");

                b.HasKey("RouteId");

                b.ToTable("routes");
            });

            modelBuilder.Entity("WorkflowCore.Models.RouteBlock", b =>
            {
                b.Property<Guid>("RouteBlockId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("route_block_id");

                b.Property<Guid?>("ApprovedBy")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("approved_by");

                b.Property<DateTimeOffset?>("ApprovedDate")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("approved_date");

                b.Property<decimal?>("ApprovedResult")
                    .HasColumnType("decimal(1, 0)")
                    .HasColumnName("approved_result");

                b.Property<string>("ApproveType")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("approve_type");

                b.Property<string>("ApproveVariant")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("approve_variant");

                b.Property<Guid?>("AuthorId")
                    .HasColumnType("uniqueidentifier");

                b.Property<string>("Comment")
                    .HasColumnType("nvarchar(250)")
                    .HasColumnName("comment")
                    .HasMaxLength(250);

                b.Property<DateTimeOffset>("CreatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("created_at");

                b.Property<DateTimeOffset?>("Deadline")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("deadline");

                b.Property<decimal?>("EmployeeCount")
                    .HasColumnType("decimal(16, 6)")
                    .HasColumnName("employee_count");

                b.Property<int>("ExecutionOrder")
                    .HasColumnType("int")
                    .HasColumnName("execution_order");

                b.Property<Guid?>("ExecutorRoleId")
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid>("RequestId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("request_id");

                b.Property<byte[]>("RowVersion")
                    .IsConcurrencyToken()
                    .ValueGeneratedOnAddOrUpdate()
                    .HasColumnType("rowversion")
                    .HasColumnName("row_version");

                b.Property<Guid>("RoutePointId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("route_point_id");

                b.Property<string>("ShortName")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("short_name");

                b.Property<Guid?>("SignatureEndorsementId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("SignatureEndorsementId");

                b.Property<Guid>("StatusId")
                    .HasColumnType("uniqueidentifier");

                b.Property<int?>("StatusResult")
                    .HasColumnType("int")
                    .HasColumnName("status_result");

                b.Property<Guid?>("TaskId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("task_id");

                b.Property<byte[]>("Template")
                    .HasColumnType("varbinary(max)")
                    .HasColumnName("template");

                b.Property<Guid>("TypeId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("type_id");

                b.Property<DateTimeOffset?>("UpdatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("updated_at");

                b.HasKey("RouteBlockId");

                b.HasIndex("AuthorId");

                b.HasIndex("CreatedAt");

                b.HasIndex("ExecutorRoleId");

                b.HasIndex("RequestId");

                b.HasIndex("RoutePointId");

                b.HasIndex("SignatureEndorsementId");

                b.HasIndex("TaskId");

                b.HasIndex("TypeId");

                b.ToTable("route_blocks");
            });

            modelBuilder.Entity("WorkflowCore.Models.RouteBlockAttachment", b =>
            {
                b.Property<Guid>("RouteBlockAttachmentId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("route_block_attachment_id");

                b.Property<DateTimeOffset>("CreatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("created_at");

                b.Property<Guid>("FileId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("file_id");

                b.Property<Guid>("RouteBlockId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("route_block_id");

                b.HasKey("RouteBlockAttachmentId");

                b.HasIndex("FileId");

                b.HasIndex("RouteBlockId");

                b.ToTable("route_block_attachments");
            });

            modelBuilder.Entity("WorkflowCore.Models.RouteBlockAttachmentFile", b =>
            {
                b.Property<Guid>("RouteBlockAttachmentFileId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("route_block_attachment_file_id");

                b.Property<string>("ExternalSource")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("external_source");

                b.Property<Guid>("FileId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("file_id");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("name");

                b.Property<byte[]>("RowVersion")
                    .IsConcurrencyToken()
                    .ValueGeneratedOnAddOrUpdate()
                    .HasColumnType("rowversion")
                    .HasColumnName("row_version");

                b.Property<int>("Size")
                    .HasColumnType("int")
                    .HasColumnName("size");

                b.HasKey("RouteBlockAttachmentFileId");

                b.HasIndex("FileId")
                    .IsUnique();

                b.ToTable("route_block_attachment_files");
            });

            modelBuilder.Entity("WorkflowCore.Models.RoutePoint", b =>
            {
                b.Property<Guid>("RoutePointId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("route_point_id");

                b.Property<Guid?>("ApprovedBy")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("approved_by");

                b.Property<DateTimeOffset?>("ApprovedDate")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("approved_date");

                b.Property<decimal?>("ApprovedResult")
                    .HasColumnType("decimal(1, 0)")
                    .HasColumnName("approved_result");

                b.Property<string>("ApproveType")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("approve_type");

                b.Property<string>("ApproveVariant")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("approve_variant");

                b.Property<string>("Comment")
                    .HasColumnType("nvarchar(250)")
                    .HasColumnName("comment")
                    .HasMaxLength(250);

                b.Property<DateTimeOffset>("CreatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("created_at");

                b.Property<DateTimeOffset?>("Deadline")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("deadline");

                b.Property<decimal?>("EmployeeCount")
                    .HasColumnType("decimal(16, 6)")
                    .HasColumnName("employee_count");

                b.Property<int>("ExecutionOrder")
                    .HasColumnType("int")
                    .HasColumnName("execution_order");

                b.Property<Guid>("ExecutorRoleId")
                    .HasColumnType("uniqueidentifier");

                b.Property<Guid>("RouteId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("route_id");

                b.Property<byte[]>("RowVersion")
                    .IsConcurrencyToken()
                    .ValueGeneratedOnAddOrUpdate()
                    .HasColumnType("rowversion")
                    .HasColumnName("row_version");

                b.Property<string>("ShortName")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("short_name");

                b.Property<Guid>("StatusId")
                    .HasColumnType("uniqueidentifier");

                b.Property<int?>("StatusResult")
                    .HasColumnType("int")
                    .HasColumnName("status_result");

                b.Property<Guid?>("TaskId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("task_id");

                b.Property<byte[]>("Template")
                    .HasColumnType("varbinary(max)")
                    .HasColumnName("template");

                b.Property<Guid>("TypeId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("type_id");

                b.Property<DateTimeOffset?>("UpdatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("updated_at");

                b.HasKey("RoutePointId");

                b.HasIndex("CreatedAt");

                b.HasIndex("ExecutorRoleId");

                b.HasIndex("RouteId");

                b.HasIndex("TaskId");

                b.HasIndex("TypeId");

                b.ToTable("route_points");
            });

            modelBuilder.Entity("WorkflowCore.Models.View", b =>
            {
                b.Property<Guid>("ViewId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("view_id");

                b.Property<DateTimeOffset>("CreatedAt")
                    .HasColumnType("datetimeoffset")
                    .HasColumnName("created_at");

                b.Property<string>("Data")
                    .IsRequired()
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("data");

                b.Property<string>("Name")
                    .IsRequired()
                    .HasColumnType("nvarchar(256)")
                    .HasColumnName("name")
                    .HasMaxLength(256);

                b.Property<string>("Tags")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("tags");

                b.HasKey("ViewId");

                b.ToTable("views");
            });

            modelBuilder.Entity("DAL.Workflow.Models.Cache.ActorMapping", b =>
            {
                b.HasOne("DAL.Workflow.Models.Cache.Actor", "AsOfActor")
                    .WithMany()
                    .HasForeignKey("AsOfActorId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("DAL.Workflow.Models.Cache.Actor", "Actor")
                    .WithMany()
                    .HasForeignKey("CachedActorId")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("Actor");

                b.Navigation("AsOfActor");
            });

            modelBuilder.Entity("DAL.Workflow.Models.RequestCard", b =>
            {
                b.OwnsOne("DAL.Workflow.Models.RequestCard+ExecutorDepartment", "ExecutorDepartment", b1 =>
                    {
                        b1.Property<Guid>("RequestCardId")
                            .HasColumnType("uniqueidentifier");

                        b1.HasKey("RequestCardId");

                        b1.ToTable("request_card");

                        b1.WithOwner()
                            .HasForeignKey("RequestCardId");
                    });

                b.Navigation("ExecutorDepartment");
            });

            modelBuilder.Entity("DAL.Workflow.Models.RoadMaps.RoadmapStatus", b =>
            {
                b.OwnsOne("DAL.Workflow.Models.RoadMaps.RoadmapStatus+RoadmapRouteBlock", "RoadmapRouteBlock", b1 =>
                    {
                        b1.Property<Guid>("RoadmapStatusId")
                            .HasColumnType("uniqueidentifier");

                        b1.HasKey("RoadmapStatusId");

                        b1.ToTable("roadmap_statuses", "cache");

                        b1.WithOwner()
                            .HasForeignKey("RoadmapStatusId");
                    });

                b.Navigation("RoadmapRouteBlock");
            });

            modelBuilder.Entity("DAL.Workflow.Models.Roles.RoleActor", b =>
            {
                b.HasOne("DAL.Workflow.Models.Role", "Role")
                    .WithMany()
                    .HasForeignKey("RoleId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.Navigation("Role");
            });

            modelBuilder.Entity("DAL.Workflow.Models.RouteBlock.RouteBlockAttachment", b =>
            {
                b.HasOne("DAL.Workflow.Models.RouteBlock.RouteBlockAttachmentFile", "Attachment")
                    .WithMany("Attachments")
                    .HasForeignKey("AttachmentId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired();

                b.HasOne("WorkflowCore.Models.RouteBlock", "RouteBlock")
                    .WithMany()
                    .HasForeignKey("RouteBlockId")
                    .OnDelete(DeleteBehavior.Restrict)
                    .IsRequired();

                b.Navigation("Attachment");

                b.Navigation("RouteBlock");
            });

            modelBuilder.Entity("WorkflowCore.Models.Request", b =>
            {
                b.HasOne("WorkflowCore.Models.CancelRequest", null)
                    .WithMany("Requests")
                    .HasForeignKey("CancelRequestNumber");
            });
#pragma warning restore 612, 618
        }
    }
}
#pragma warning restore 436
